/*
 * Holds the opponent profiles set in the inspector and spawns the opponent. generateAI finds a
 * profile by name, instantiates aiPrefab at the prefab's own position and copies that profile's
 * tuning values, arrays and textures onto the new AIController. The spawned object and the chosen
 * name stay available to other scripts through the static instance.
 */
using UnityEngine;

public class AIManager : MonoBehaviour {
    public GameObject aiPrefab;
    GameObject ai;
    Vector3 aiPositionGameManager;
    string msAiName;
    public static AIManager instance;
    public AIProperties[] AI;



    void Awake () {
        instance = this;
        // The prefab's own position serves as the spawn point and as the initial position reported
        // by getAIinitialPosition.
        aiPositionGameManager = aiPrefab.transform.position;
    }
    /// <summary>
    /// One opponent profile; generateAI copies each field onto an AIController field with a
    /// different name.
    /// </summary>
    [System.Serializable]
    public class AIProperties {
        public string AIname;
        public int swingProbability;
        public float maxReachedSpeed;
        public float resetSpeedtoInitialPos;
        public float staminaReducingFactor;
        public float serveSpeedReached;
        public float throwAngleServe;
        public float _fTotalStamina;
        public float[] shotSelectionProbability;
        public float[] shotVariationProbability;
        public float[] angleSelection;
        public float[] zPositionSelection;
        public float[] swingMagnitude;
        public float[] swingprobabilityArray;
        public Texture PaddleTexture;
        public Texture AIpic;
    }
    public void generateAI (string ainame) {
        currentAiName = ainame;
        // Every profile whose name matches spawns its own opponent, and ai keeps the last one.
        // With no match nothing spawns and ai keeps its previous value.
        for (int i = 0; i < AI.Length; i++) {
            if (ainame.Equals(AI[i].AIname)) {

                ai = Instantiate(aiPrefab, aiPositionGameManager, Quaternion.identity);
                AIController controller = ai.GetComponent<AIController>();
                controller.AIName = AI[i].AIname;
                // The arrays are assigned by reference, so the controller and the profile share
                // them.
                controller.shotSelctionProbability = AI[i].shotSelectionProbability;
                controller.serveSpeedCutOff = AI[i].serveSpeedReached;
                controller.speedCutOff = AI[i].maxReachedSpeed;
                controller.resetSpeed = AI[i].resetSpeedtoInitialPos;
                controller.staminaReducingFact = AI[i].staminaReducingFactor;
                controller.shotVariationProbability = AI[i].shotVariationProbability;
                controller.zPositiontarget = AI[i].zPositionSelection;
                controller.throwAngle = AI[i].angleSelection;
                controller.rotationAngleServe = AI[i].throwAngleServe;
                controller.pointStamina = AI[i]._fTotalStamina;
                // Both the running and the initial stamina start at the profile total;
                // AIController.Start then copies the initial value into its set reserve.
                controller._fAiInitialStamina = AI[i]._fTotalStamina;
                controller.swingProbabilty = AI[i].swingProbability;
                controller.swingfactor = AI[i].swingMagnitude;
                controller.swingArray = AI[i].swingprobabilityArray;
                // The paddle texture goes on the renderer of the prefab's first grandchild;
                // reading .material gives that renderer its own material instance.
                ai.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material.mainTexture = AI[i].PaddleTexture;
                controller.AIphoto = AI[i].AIpic;

            }
        }
    }
    public string currentAiName {
        get {
            return msAiName;
        }
        set {
            msAiName = value;
        }

    }
    public GameObject assisgningAI () {
        return this.ai;
    }
    public Vector3 getAIinitialPosition () {
        return aiPositionGameManager;
    }
}
