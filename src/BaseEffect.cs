using System.Collections.Generic;

public class BaseEffect {
    public enum DamageType {
        health
    }

    public enum Spreading {
        point,
        line,
        splash
    }

    public DamageType damageType;
    public Spreading spreading;
    public int minValue;
    public int maxValue;
    public int fading;

    /// <summary>
    /// Rolls one damage value per call, then spreads it by shape. Point gives 1 entry, line gives
    /// 2, splash gives 9.
    /// </summary>
    public List<int> GetDamageValues() {
        var damage = minValue == maxValue ? maxValue : RuntimeVariables.RandomInteger(minValue, maxValue);

        var result = new List<int>();

        switch (spreading) {
            case Spreading.point:
                result.Add(damage);
                return result;

            case Spreading.line:
                result.Add(damage);
                result.Add(damage - fading);
                return result;

            // Splash adds the full damage twice, first directly and again when i is 0. With damage
            // 10 and fading 2 it yields 10,10,8,6,4,2,0,-2,-4; values are not clamped at zero.
            case Spreading.splash:
                result.Add(damage);
                for (var i = 0; i < 8; i++)
                    result.Add(damage - i*fading);
                return result;

            default:
                return result;
        }
    }
}
