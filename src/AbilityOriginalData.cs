/*
 * Serializable ability definition: targeting, charges, recharge time, range, per-level effect
 * lists and visual resource names. GetDamageByLvl treats the level as an index into effects and
 * returns an empty list once the level reaches the list's count.
 */
using System.Collections.Generic;

[System.Serializable]
public class AbilityOriginalData {
    public enum Target {
        ally,
        enemy
    }

    public string systemName;
    public Target target;
    public int charges;
    public int rechargeTime;
    public int range;

    public List<BaseEffect> effects;
    public List<int> shots;
    public List<float> accuracy;
    public List<BasePostEffect> postEffects;

    public List<string> visualShotsEffects;
    public List<string> visualTraceEffects;
    public string visualHitEffect;
    public string animationName;

    public string Name {
        get { return systemName; }
    }

    public List<int> GetDamageByLvl(int lvl) {
        return lvl < effects.Count ? effects[lvl].GetDamageValues() : new List<int>();
    }
}
