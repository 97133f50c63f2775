/// <summary>
/// Объект-представление для квеста
/// </summary>
public class pItemQuest : pItem
{
    /// <summary>
    /// Содержимое квеста
    /// </summary>
    public GameQuest.Quest content;

    //инициализируется при первом включении
    private MovedPingPong effect;

    /// <summary>
    /// Виджет с партикл системой для стрелки
    /// </summary>
    public UnityEngine.ParticleSystem FXArrow;

    /// <summary>
    /// Виджет, отображающий прогресс выполнения
    /// </summary>
    public UILabel progress;
    /// <summary>
    /// Событие, кликабельное событие панели
    /// </summary>
    public UnityEngine.Collider collider;
    
    /// <summary>
    /// Объект, восклицательный знак
    /// </summary>
    public UnityEngine.GameObject exclamationMark;
    
    /// <summary>
    /// Виджет, содержащий иконку
    /// </summary>
    public UITexture icon;

    /// <summary>
    /// Виджет со стрелкой на панель
    /// </summary>
    public UISprite arrow;

    /// <summary>
    /// Заполнение виджетов
    /// </summary>
    /// <param name="data">Содержимое</param>
    public override void ApplyContent<T>(T data)
    {
        content = data as GameQuest.Quest;
        // The icon is loaded by content.iconName from Textures/Quests; ID holds the quest number
        // as text.
        icon.mainTexture = UnityEngine.Resources.Load<UnityEngine.Texture>("Textures/Quests/" + content.iconName);
        ID = content.numQuest.ToString();
    }

	/// <summary>
	/// Стрелка, указывающая на квест
	/// </summary>
	public bool Arrow
	{
		set
		{
			// The setter acts only on a real change, so repeated true does not restart the effect
			// or queue another DisableArrow.
			if (arrow != null && arrow.enabled != value)
			{
				if (value == true)
				{
					// MovedPingPong is fetched on the first switch-on and cached after that.
					if (!effect)
					{
						effect = arrow.GetComponent<MovedPingPong>();
					}

					effect.Play(45f, true);
				    FXArrow.Play(true);
					// The arrow switches itself off after 5 seconds. Invoke runs on scaled time,
					// so while timeScale is 0 the switch-off waits.
					Invoke("DisableArrow", 5f);
				}
				else if (effect != null)
				{
					// Stopping is skipped if the effect was never started.
					effect.Play(false);
				}
			
				arrow.enabled = value;
			}
		}
	}

	/// <summary>
	/// Выключить стрелку
	/// </summary>
	void DisableArrow()
	{
		// Goes through the setter so the ping-pong effect stops as well.
		Arrow = false;
	}

    /// <summary>
    /// Спрятать восклицательный знак, если активная игра
    /// </summary>
    public void HideExclamationMark()
    {
		// A timeScale of 0 counts as a paused game, and the mark stays visible.
		if (UnityEngine.Time.timeScale != 0f)
			exclamationMark.SetActive(false);       
    }

    public override bool Show
    {
        set
        {
            exclamationMark.SetActive(value);
            collider.enabled = value;
            icon.enabled = value;
            // Showing a quest goes through Arrow, so it also starts the arrow and its 5 second
            // timer.
            Arrow = value;
        }
    }
}
