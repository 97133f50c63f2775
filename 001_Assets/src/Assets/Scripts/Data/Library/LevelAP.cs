using System;
using UnityEngine;

/// <summary>
/// Параметры текущего опыта.
/// </summary>
[Flags]
public enum LevelAPID
{
    /// <summary>
    /// Текущий опыт.
    /// </summary>
    Exp,
    /// <summary>
    /// Текущий уровень.
    /// </summary>
    Current,
    /// <summary>
    /// Текущий начальный опыт.
    /// </summary>
    StartExp,
    /// <summary>
    /// Текущий конечный опыт.
    /// </summary>
    EndExp,
    /// <summary>
    /// Текущий процент прогресса.
    /// </summary>
    CurrentExp,
    /// <summary>
    /// Текущий максимум опыта.
    /// </summary>
    MaxExp,
    /// <summary>
    /// Процент прогресса.
    /// </summary>
    Persent
}
/// <summary>
/// Библиотеки расчета уровня по опыту через арифметическую прогрессию.
/// </summary>
public static class LevelAP
{
    /// <summary>
    /// Получить опыт до уровня.
    /// </summary>
    /// <param name="lvl"></param>
    /// <param name="a1"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    public static Int32 ToExp(Int32 lvl, Int32 a1, Int32 d)
    {
        // Level 1 needs zero experience, and level n needs the sum of the first n-1 terms. With a1
        // = 100 and d = 50, level 3 needs 100 + 150 = 250.
        return GetSumFromNumberAProgression(a1, d, lvl - 1);
    }
    /// <summary>
    /// Получить Уровень до  опыте.
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="a1"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    public static Int32 ToCurrent(Int32 exp, Int32 a1, Int32 d)
    {
        // Inverse of ToExp: with a1 = 100 and d = 50, exp 250 covers 2 full terms, which gives
        // level 3.
        return (exp < a1) ? 1 : GetNumberFromSumAProgression(exp, a1, d) + 1;
    }
    /// <summary>
    /// Получить информацию об уровне.
    /// </summary>
    /// <param name="exp">Опыт.</param>
    /// <param name="a1">Первый элемент.</param>
    /// <param name="d">Разность.</param>
    /// <returns></returns>
    public static Int32[] InfoUpgrade(int exp, Int32 a1, Int32 d)
    {
        // One slot per LevelAPID value. The enum values 0 to 6 are used as indices, so adding a
        // member means changing this size and the loop in ToDebugInfo.
        Int32[] level = new Int32[7];
        Int32 curLevel = LevelAP.ToCurrent(exp, a1, d);
        Int32 startExp = LevelAP.ToExp(curLevel, a1, d);
        Int32 endExp = LevelAP.ToExp(curLevel + 1, a1, d);
        float persent = (float)(exp - startExp) / (endExp - startExp);
        // Values outside [0, 1), including NaN from a zero-width level, fall back to 0.
        persent = (persent >= 0f && persent < 1f) ? persent : 0f;
        level[(int)LevelAPID.Exp] = exp;
        level[(int)LevelAPID.Current] = curLevel;
        level[(int)LevelAPID.StartExp] = startExp;
        level[(int)LevelAPID.EndExp] = endExp;
        level[(int)LevelAPID.CurrentExp] = exp - startExp;
        level[(int)LevelAPID.MaxExp] = endExp - startExp;
        level[(int)LevelAPID.Persent] = Mathf.RoundToInt(persent * 100f);
        return level;
    }
    /// <summary>
    /// Получить Опыт из суммы на арифметической прогрессии.(номер члена прогрессии).
    /// </summary>
    /// <param name="Sn"></param>
    /// <param name="a1"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    private static Int32 GetNumberFromSumAProgression(int Sn, Int32 a1, Int32 d)
    {
        if (Sn < a1)
        {
            return 1;
        }
        // Rewrites Sn = n(2a1 + (n-1)d)/2 as n² + aComp·n + bComp = 0 and takes the positive root,
        // so d must not be zero. With Sn = 250, a1 = 100 and d = 50, the root is 2.
        float aComp = (2f * a1 - d) / d;
        float bComp = -2f * Sn / d;
        float root = -aComp / 2 + Mathf.Sqrt((aComp * aComp) / 4f - bComp);
        Int32 ans = Mathf.CeilToInt(root);
        float result = ans - root;
        // A root within 0.00001 below an integer counts as that integer; any other root is
        // floored. So 2.3 gives 2, and 1.999999 gives 2.
        return (result < 0.00001f) ? ans : (ans - 1);
    }
    /// <summary>
    /// Получить сумму до члена прогрессии.
    /// </summary>
    /// <param name="a1"></param>
    /// <param name="d"></param>
    /// <param name="number"></param>
    /// <returns></returns>
    private static Int32 GetSumFromNumberAProgression(Int32 a1, Int32 d, Int32 number)
    {

        // The product is always even, because either n is even or n-1 is even and makes the
        // bracket even. So the integer division is exact.
        return (number > 0) ? (2 * a1 + d * (number - 1)) * number / 2 : 0;
    }
    /// <summary>
    /// Отладочная информация.
    /// </summary>
    /// <param name="info"></param>
    public static void ToDebugInfo(Int32[] info)
    {
        {
            string strLog = string.Empty;
            for (Int32 i = 0; i < 7; i++)
            {
                strLog += string.Format(" {0} : {1} ", (LevelAPID)i, info[i]) + "\n";
            }
            UnityEngine.Debug.Log("Level Info:\n " + strLog);
        }
    }


    public static void Debug(Int32 count, Int32 a1, Int32 d)
    {
        for (Int32 i = 0; i <= count; i++)
        {
            Int32 vExp = ToExp(i, a1, d);
            UnityEngine.Debug.Log("Level: " + i + " Exp: " + vExp + " calculate level: " + ToCurrent(vExp, a1, d));
        }
    }
}
