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

            // Splash gives the full damage to the centre and the faded damage to each of the eight
            // cells around it. With damage 10 and fading 2 it yields 10,8,8,8,8,8,8,8,8.
            case Spreading.splash:
                result.Add(damage);
                for (var i = 0; i < 8; i++)
                    result.Add(damage - fading);
                return result;

            default:
                return result;
        }
    }
}
