/*
 * Removes a particle effect once it finishes: every half second after being enabled, it checks
 * whether the ParticleSystem or its children are alive, then deactivates or destroys the object
 * and stops checking.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while (true) 
        {
            yield return new WaitForSeconds(0.5f);
            if(!this.GetComponent<ParticleSystem>().IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
        
    }

}
