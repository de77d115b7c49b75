using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Позволяет определить тип и значение выбранного примитива. служит для представления фиксированных и рандомных числовых значений
/// синтаксис построения или указания примитива в конструкторе - []
/// Примеры вариантов выбора значений :
/// [Health^Self:BonusResistance/[Initiative^[#(0)|[#(1) / #(2)]] ^2^3^4^5]]
/// [1 / 2 ^ #(0) ^ $(1)]
/// </summary>
public abstract class ValuePicker
{
    /// <summary>
    /// Neither separator is read by ParseFloat, which always parses with InvariantCulture.
    /// </summary>
    public static string GoodDecimalSeparator = ",";
    public static string BadDecimalSeparator = ".";

    /// <summary>
    /// Парсит строку, определяя тип и значение выбранного примитива, рекурсивно
    /// </summary>
    /// <param name="source"> строка в квадратных скобках</param>
    /// <returns> Экземпляр одного из наследников ValuePicker </returns>
    public static ValuePicker Parse(string source)
    {
        source = source.Trim();

        // Outer pairs are removed while the string both starts and ends with a bracket and no
        // operator stands outside them.
        while (source.StartsWith("[") && source.EndsWith("]") && SearchForOuterSeparator(source) == -1)
        {
            source = source.Substring(1, source.Length - 2).Trim();
        }

        int outerSignIndex = SearchForOuterSeparator(source);

        if (outerSignIndex == -1)
        {
            return ParseSinglePicker(source);
        }

        string leftSource = source.Substring(0, outerSignIndex).Trim();
        ValuePicker leftPicker = Parse(leftSource);

        string rightSource = source.Substring(outerSignIndex + 1).Trim();
        ValuePicker rightPicker = Parse(rightSource);

        switch (source[outerSignIndex])
        {
            case '|':
                return new RandomValuePicker() { Left = leftPicker, Right = rightPicker };
            case '^':
                return new MultiplyValuePicker() { Left = leftPicker, Right = rightPicker };
            case '+':
                 return new SummValuePicker() { Left = leftPicker, Right = rightPicker };
            case '/':
                return new DivideValuePicker() { Left = leftPicker, Right = rightPicker };
        }

        // Any other operator char found returns 0.
        return new NumericValuePicker() { NumericValue = 0 };
    }

    [XmlIgnore] public abstract float Value { get; }
    [XmlIgnore] public abstract List<ParameterValuePicker> ParametrizedPickers { get; }
    [XmlIgnore] public abstract List<RuntimeValuePicker> RuntimePickers { get; }

    /// <summary>
    /// Возвращает минимально возможное значение пикера. для расчета рэнжей атаки хойла барраков и т д
    /// </summary>
    public abstract float MinimumValue { get; }

    /// <summary>
    /// Возвращает максимально возможное значение  пикера. для расчета рэнжей атаки хойла барраков и т д
    /// </summary>
    public abstract float MaximumValue { get; }

    //Парсит часть строки без символов '[]'. используется только при рекурсивном разборе строки
    private static ValuePicker ParseSinglePicker(string source)
    {
        if (source.Contains(':'))
        {
            var sourceTarget = source.Substring(0, source.IndexOf(':'));
            var characteristic = source.Substring(source.IndexOf(':') + 1);

            // "Target:Characteristic" form, e.g. "Self:Initiative"; both names are matched
            // ignoring case and an unknown name throws.
            var type = (CharacteristicType)Enum.Parse(typeof(CharacteristicType), characteristic, true);
            var target = (RuntimeValuePicker.RuntimePickerTargetType)Enum.Parse(typeof(RuntimeValuePicker.RuntimePickerTargetType), sourceTarget, true);

            return new RuntimeValuePicker() { Characteristic = type, Target = target };
        }

        // An empty operand (for example text around a lone operator) throws here because source[0]
        // does not exist.
        switch (source[0])
        {
            case '#':
                // The text after the sign is a number, written plain or in parentheses: "#0" or "#(0)".
                var typeDependentIndex = ParseFloat(source.Substring(1).Trim('(', ')'));
                // A fractional index is truncated toward zero.
                return new ParameterValuePicker() { Type = ParameterValuePicker.ParameterType.TypeDependent, Index = (int)typeDependentIndex };
            case '$':
                var contextIndex = ParseFloat(source.Substring(1).Trim('(', ')'));
                return new ParameterValuePicker() { Type = ParameterValuePicker.ParameterType.Context, Index = (int)contextIndex };
            default:
                var value = ParseFloat(source);
                return new NumericValuePicker() { NumericValue = value };
        }
    }

    /// <summary>
    /// Парсит строку вида "[#(0) + 4 | #(1) / #(2) ]" игнорируя все данные, заключенные в "[]"
    /// Возвращает индекс первого символа оператора 
    /// </summary>
    /// <param name="source">строка для парсинга</param>
    /// <returns>индекс внешнего разделителя в строке </returns>
    private static int SearchForOuterSeparator(string source)
    {
        var signArray = new char[] { '|', '^', '/', '+' };

        //проверяем строку на наличие символов разделителей
        int result = source.IndexOfAny(signArray);
        // Quick exit when there are no operators at all.
        if (result == -1)
        {
            return result;
        }

        //Если разделители есть, то ищем первый символ разделителя не относящийся к числу ( не "#" "$" и не проверяем содержит заключён ли он в дополнительные скобки "[]"
        int brackets = 0;
        for (int i = 0; i < source.Length; i++)
        {
            switch (source[i])
            {
                case '[':
                    brackets++;
                    break;
                case ']':
                    brackets--;
                    break;
                // Brackets are counted without any check for balance.
                default:
                    if (signArray.Contains(source[i]) && brackets == 0)
                    {
                        return i;
                    }
                    break;
            }
        }

        // Every operator lies inside brackets, so there is no outer one.
        return -1;
    }

    private static float ParseFloat(string source)
    {
        float result;
        // Throws instead of returning a default, so a malformed table cell stops parsing.
        if (!float.TryParse(source, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            throw new Exception(string.Format("ValuePicker parse for string '{0}' failed. Bad float", source));
        }

        return result;
    }
}

/// <summary>
/// Выбирает заранее определённое число-примитив
/// </summary>
public class NumericValuePicker : ValuePicker
{
    /// <summary>
    /// описание не требуется
    /// </summary>
    public float NumericValue { get; set; }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            return NumericValue;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<ParameterValuePicker> ParametrizedPickers
    {
        get
        {
            return new List<ParameterValuePicker>(0);
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<RuntimeValuePicker> RuntimePickers
    {
        get
        {
            return new List<RuntimeValuePicker>(0);
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            return NumericValue;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return NumericValue;
        }
    }
}

/// <summary>
/// Выбирает значение-параметр, определяемый при создании юнита или аффектора. использование - в ячейках умений
/// </summary>
public class ParameterValuePicker : ValuePicker
{
    /// <summary>
    /// Тип параметра
    /// </summary>
    public enum ParameterType
    {
        Context,				//Параметр, определяемы контентом заклинания
		TypeDependent			//Параметр, синтаксический вариант
    }

    /// <summary>
    /// номер параметра (#1, #7, #14, $1 и т д видимые затем в ячейках умений)
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Способ заполнения параметра c учётом контекста и без
    /// </summary>
    public ParameterType Type { get; set; }

    /// <summary>
    /// Для внутреннего использования
    /// </summary>
    public ValuePicker ValuePicker { get; set; }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            // Stays 0 until the ValuePicker is assigned.
            return ValuePicker != null ? ValuePicker.Value : 0;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<ParameterValuePicker> ParametrizedPickers
    {
        get
        {
            // Lists itself so that the parent tree can collect it and fill in the value.
            return new List<ParameterValuePicker>(1) { this };
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<RuntimeValuePicker> RuntimePickers
    {
        get
        {
            return new List<RuntimeValuePicker>(0);
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            return ValuePicker != null ? ValuePicker.MinimumValue : 0;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return ValuePicker != null ? ValuePicker.MaximumValue : 0;
        }
    }
}

/// <summary>
/// Выбирает значение рантайм-модификаторов, изменяющих характеристики юнита, такие как инициатива
/// </summary>
public class RuntimeValuePicker : ValuePicker
{
    /// <summary>
    /// Тип таргета
    /// </summary>
    public enum RuntimePickerTargetType
    {
        Self, //Связать с основным юнитом
		Target //Связать с целевым юнитом
	}

    /// <summary>
    /// флаг - пикер значения характеристики (?) используется в пассивных умениях, тригерах и т д.
    /// </summary>
    public bool IsInAffector { get; set; }

    /// <summary>
    /// Захват значений юнита в момент формирования строки - не использовать
    /// </summary>
    [XmlIgnore] public UnitData Unit { get; set; }

    /// <summary>
    /// Тип бонуса
    /// </summary>
    public CharacteristicType Characteristic { get; set; }

    /// <summary>
    /// Тип таргета :
    /// Target - по противнику
    /// Self - по себе
    /// </summary>
    public RuntimePickerTargetType Target { get; set; }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            // Reads the unit's current stat on each access; 0 until a Unit is bound.
            return Unit != null ? Unit.GetParameter(Characteristic, IsInAffector) : 0;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<ParameterValuePicker> ParametrizedPickers
    {
        get
        {
            return new List<ParameterValuePicker>(0);
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<RuntimeValuePicker> RuntimePickers
    {
        get
        {
            return new List<RuntimeValuePicker>(1) { this };
        }
    }

    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            return Unit != null ? Unit.GetParameter(Characteristic, IsInAffector) : 0;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return Unit != null ? Unit.GetParameter(Characteristic, IsInAffector) : 0;
        }
    }
}

/// <summary>
/// Определяет пикер с двумя параметрами
/// </summary>
public abstract class BinaryValuePicker : ValuePicker
{
    /// <summary>
    /// описание не требуется
    /// </summary>
    public ValuePicker Left { get; set; }

    /// <summary>
    /// описание не требуется
    /// </summary>
    public ValuePicker Right { get; set; }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<ParameterValuePicker> ParametrizedPickers
    {
        get
        {
            // Left comes before right, so the parameters appear in the order they occur in the
            // source string.
            var leftList = Left.ParametrizedPickers;
            var rightList = Right.ParametrizedPickers;

            var resultList = new List<ParameterValuePicker>();
            resultList.AddRange(leftList);
            resultList.AddRange(rightList);

            return resultList;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override List<RuntimeValuePicker> RuntimePickers
    {
        get
        {
            var leftList = Left.RuntimePickers;
            var rightList = Right.RuntimePickers;

            var resultList = new List<RuntimeValuePicker>();
            resultList.AddRange(leftList);
            resultList.AddRange(rightList);

            return resultList;
        }
    }
}

/// <summary>
/// выбирает рэндомное значение между двумя идли больше элементами
/// </summary>
public class RandomValuePicker : BinaryValuePicker
{
    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            // The order of the bounds passed to RandomDecimal follows the source, so Right may be
            // smaller than Left.
            return RuntimeVariables.RandomDecimal(Left.Value, Right.Value);
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            return Mathf.Min(Left.MinimumValue, Right.MinimumValue);
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return Mathf.Max(Left.MaximumValue, Right.MaximumValue);
        }
    }
}

/// <summary>
/// суммирует два пикера или больше элеметнов
/// </summary>
public class SummValuePicker : BinaryValuePicker
{
    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            return Left.Value + Right.Value;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            return Left.MinimumValue + Right.MinimumValue;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return Left.MaximumValue + Right.MaximumValue;
        }
    }
}

/// <summary>
/// выбирает произведение двух и больше элементов
/// </summary>
public class MultiplyValuePicker : BinaryValuePicker
{
    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            return Left.Value * Right.Value;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            // The smallest product of the bounds, so negative ranges are bounded too: [-2,-1]^[-3,-1]
            // gives 1.
            return Mathf.Min(Mathf.Min(Left.MinimumValue * Right.MinimumValue, Left.MinimumValue * Right.MaximumValue),
                Mathf.Min(Left.MaximumValue * Right.MinimumValue, Left.MaximumValue * Right.MaximumValue));
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return Mathf.Max(Mathf.Max(Left.MinimumValue * Right.MinimumValue, Left.MinimumValue * Right.MaximumValue),
                Mathf.Max(Left.MaximumValue * Right.MinimumValue, Left.MaximumValue * Right.MaximumValue));
        }
    }
}

/// <summary>
/// Деление двух и больше элементов
/// </summary>
public class DivideValuePicker : BinaryValuePicker
{
    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float Value
    {
        get
        {
            // A zero divisor gives infinity or NaN under float rules instead of throwing.
            return Left.Value / Right.Value;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MinimumValue
    {
        get
        {
            // Smallest quotient for positive ranges, e.g. [2,4]/[1,2] gives 1, with a maximum of
            // 4.
            return Left.MinimumValue / Right.MaximumValue;
        }
    }

    /// <summary>
    /// описание не требуется
    /// </summary>
    [XmlIgnore] public override float MaximumValue
    {
        get
        {
            return Left.MaximumValue / Right.MinimumValue;
        }
    }
}
