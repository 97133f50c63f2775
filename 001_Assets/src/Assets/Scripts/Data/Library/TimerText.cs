using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Таймер вывода текста.
/// </summary>
public class TimerText : MonoBehaviour
{
    /// <summary>
    /// Счётчик в обратную сторону
    /// </summary>
    public Boolean countdown;
    private Text label;
    private Int32 seconds;
    private Int32 startSeconds;
    /// <summary>
    /// Колбэк окончания таймера.
    /// </summary>
    public System.Action FinishCountDown = () => { };

    /// <summary>
    /// Время.
    /// </summary>
    public Int32 BalanceTime
    {
        get
        {
            return seconds;
        }
        set
        {
            seconds = value;
            // Negative values are clamped to 0.
            seconds = (seconds < 0) ? 0 : seconds;
        }
    }
    /// <summary>
    /// Преобразование секунд в строку.
    /// </summary>
    /// <param name="secCount">Количество секунд.</param>
    /// <returns>Строка формата (h ч:m м:s с)</returns>
    public static string SecondsToString(Int32 secCount)
    {
        // Hours are not capped at 24. 3725 gives "1 ч:2 м:5 с", and 125 gives "2 м:5 с".
        Int32 numberMin = (secCount / 60) % 60;
        Int32 numberSec = secCount % 60;
        Int32 numberHour = secCount / 3600;
        return numberHour > 0 ? string.Format("{0} ч:{1} м:{2} с", numberHour, numberMin, numberSec) :
            numberMin > 0 ? string.Format("{0} м:{1} с", numberMin, numberSec) : string.Format("{0} с", numberSec);
    }
    /// <summary>
    /// Обновить текущие состояние таймера.
    /// </summary>
    private void _Update()
    {
        seconds = (countdown) ? seconds - 1 : seconds + 1;
        label.text = SecondsToString(seconds);
        if (seconds < 1)
        {
            // Counting up starts at 0 and only grows, so the callback fires only for a countdown.
            if (countdown) FinishCountDown();
            Stop();
        }
    }
    /// <summary>
    /// Остановить таймер.
    /// </summary>
    public void Stop()
    {
        // The method is named by string, so renaming _Update breaks this call and the
        // InvokeRepeating in OnEnable.
        CancelInvoke("_Update");
    }

    void OnDisable()
    {
        Stop();
    }
    /// <summary>
    /// Получить прошедше время.
    /// </summary>
    /// <returns></returns>
    public Int32 ElapsedTime
    {
        get
        {
            return Math.Abs(startSeconds - BalanceTime);
        }
    }

    void OnEnable()
    {
        if (label == null) label = gameObject.GetComponent<Text>();
        if (label == null)
            return;
        if (countdown)
        {
            // A countdown with nothing left hides the label and does not start.
            if (seconds < 1)
            {
                label.enabled = false;
                return;
            }
        }
        else
        {
            // Counting up restarts from 0 on every enable, while a countdown resumes from the
            // remaining seconds.
            seconds = 0;
        }
        startSeconds = seconds;
        label.text = SecondsToString(seconds);
        label.enabled = true;
        // The first tick comes after 1 second, then one every second until Stop or OnDisable.
        InvokeRepeating("_Update", 1, 1);
    }
}
