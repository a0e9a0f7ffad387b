using UnityEngine;

/// <summary>
/// Holds the opponent profiles and spawns one configured opponent from the prefab. It also
/// remembers the prefab's own position so respawns always start from the same spot.
/// </summary>
public class AIManager : MonoBehaviour {
    public GameObject aiPrefab;
    GameObject ai;
    Vector3 aiPositionGameManager;
    string msAiName;
    public static AIManager instance;
    public AIProperties[] AI;



    void Awake () {
        instance = this;
        // The prefab's position is read once here, so every opponent made by generateAI spawns at
        // the same place.
        aiPositionGameManager = aiPrefab.transform.position;
    }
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
    /// <summary>
    /// Copies every field of each profile whose AIname matches onto a new instance. If no name
    /// matches, nothing is spawned and the previous ai is kept. If names repeat, one opponent is
    /// spawned per match and only the last one stays in ai.
    /// </summary>
    public void generateAI (string ainame) {
        currentAiName = ainame;
        for (int i = 0; i < AI.Length; i++) {
            if (ainame.Equals(AI[i].AIname)) {

                ai = Instantiate(aiPrefab, aiPositionGameManager, Quaternion.identity);
                AIController temp = ai.GetComponent<AIController>();
                temp.AIName = AI[i].AIname;
                temp.shotSelctionProbability = AI[i].shotSelectionProbability;
                temp.serveSpeedCutOff = AI[i].serveSpeedReached;
                temp.speedCutOff = AI[i].maxReachedSpeed;
                temp.resetSpeed = AI[i].resetSpeedtoInitialPos;
                temp.staminaReducingFact = AI[i].staminaReducingFactor;
                temp.shotVariationProbability = AI[i].shotVariationProbability;
                temp.zPositiontarget = AI[i].zPositionSelection;
                temp.throwAngle = AI[i].angleSelection;
                temp.rotationAngleServe = AI[i].throwAngleServe;
                temp.pointStamina = AI[i]._fTotalStamina;
                // Both fields get the same total: pointStamina is drained during rallies, while
                // _fAiInitialStamina is the reference used to restore stamina between sets.
                temp._fAiInitialStamina = AI[i]._fTotalStamina;
                temp.swingProbabilty = AI[i].swingProbability;
                temp.swingfactor = AI[i].swingMagnitude;
                temp.swingArray = AI[i].swingprobabilityArray;
                // This relies on the prefab's first child having a first child with a Renderer,
                // which is where the paddle texture goes.
                ai.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material.mainTexture = AI[i].PaddleTexture;
                // The profile's arrays are assigned by reference, so the controller and this
                // profile share the same array objects.
                temp.AIphoto = AI[i].AIpic;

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
