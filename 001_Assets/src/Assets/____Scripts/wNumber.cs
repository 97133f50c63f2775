using UnityEngine;

/// <summary>
/// Builds a number from per-slot renderers. Slot 0 is the sign when isSign, followed by up to five
/// digits. The icon is fixed at slot 6, so renderNums needs at least seven entries.
/// </summary>
public class wNumber : MonoBehaviour , IItemPul<wNumber> {

    /// <summary>
    /// Тип эффекта появления цифры - от гдавного меню
    /// </summary>
	public const string Type1 = "BonusGameWorld";
    /// <summary>
    /// Тип эффекта появления цифры - урон в банаве
    /// </summary>
    public const string Type2 = "BattleDamage";
    /// <summary>
    /// Тип эффекта появления цифры - критический урон В битве
    /// </summary>
    public const string Type3 = "BattleCriticalDamage";
    /// <summary>
    /// Тип эффекта появления цифры - о мертес существа
    /// </summary>
    public const string Type4 = "BattleDeadCreature";
    /// <summary>
    /// Тип эффекта появления цифры - восстановление
    /// </summary>
    public const string Type5 = "BattleHealing";

    /// <summary>
    /// Путь к префабам с подгружаемыми ресурсами
    /// </summary>
    public const string PathLoading = "Prefabs/Parts/NumbersConstruction/";

    /// <summary>
    /// Количество оригинальных цифр для одной цифры
    /// </summary>
    const int maxCountNumbers = 5;
    /// <summary>
    /// Архетектурная жра, задающая размещение ресурсов в префабе
    /// </summary>
	public const int indexRendererIcon = 6;
    /// <summary>
    /// Смещение в списке мешей до первого знака(0)
    /// </summary>
    const int offsetSignMesh = 10;
    /// <summary>
    /// Смещение в списке мешей до первого ресурса
    /// </summary>
    const int offsetIconMesh = 13;

    /// <summary>
    /// ID типа эффекта (анимации) Type1 (numberType1) и так далее
    /// </summary>
    public string ID = "numberConstruction";

    public enum Pivot
    {
        Left = 0,
        Right,
        Center
    }

    #region Pivot
    /// <summary>
    /// Согласно полученным данным расзмещает все необходимые элементы префаба
    /// </summary>
    [SerializeField]
    private Pivot pivot;

    /// <summary>
    /// Зафиксированное положение ресурса
    /// </summary>
    [SerializeField]
    private Pivot pivotIcon = Pivot.Right;
	#endregion

	#region Sign
	[SerializeField]
    private Color negativeColor = Color.red;

    public Color defaultColor = Color.white;
    /// <summary>
    /// + При положительном числе эелени!!!!
    /// isSign = true - Отображается ли знак плюст или минус
    /// </summary>
    [SerializeField]
    private bool isSign = true;
    /// <summary>
    /// При положительном числе эелени!!!!
    /// equalSign = true - Отображает вместо плюса знак равенства
    /// </summary>
    [SerializeField]
    private bool equalSign = false;
	#endregion

    /// <summary>
    /// isIcon = true - Отображается ли иконка или нет
    /// </summary>
    public bool isIcon = true;

    [SerializeField]
    private bool isEffect = true;

    private bool isInitiate = false;

    private IItemPul<wNumber> cachedIItemPul = null;
    private wInterfaceNumber cachedEffect = null;
    public Transform GetTransform
    {
        get
        {
            return cachedTransform;
        }
    }

	private wNumber cachedThis = null;
	public bool Active {
		set {
			cachedGameObject.SetActive (value);
		}
	}
	/// <summary>
	/// Returns the instance passed to Initiate.
	/// </summary>
	public wNumber Get() {
		return cachedThis;
	}

	/// <summary>
	/// Returns this number to the pool under its ID.
	/// </summary>
	public void EndingEffect() {
		wNumberManager.ToPul (ID, cachedIItemPul);
	}

    /// <summary>
    /// Отобразить значение value
    /// </summary>
    /// <param name="value"></param>
	public void Apply(int value) {
		// Reset uses arrays built in Initiate, so it is skipped until then. Passing -1 keeps the
		// icon mesh already set.
		if (isInitiate)
			Reset ();

		Apply(value, -1);
	}

    /// <summary>
    /// Filled by myAwards.Start; it must be set before any Apply.
    /// </summary>
    public static Mesh[] listMeshes = null;

    private GameObject cachedGameObject = null;
    [System.NonSerialized]
    public Transform cachedTransform = null;
    /// <summary>
    /// Мешы
    /// </summary>
    [System.NonSerialized]
    public Material[] saveMaterials;
    /// <summary>
    /// Положения в префабе
    /// </summary>
    [System.NonSerialized]
    public Transform[] saveTransforms;
    /// <summary>
    /// Позиции мешей по иксу
    /// так у нас 5 цифр и два знака плюс иконка 0 до 7
    /// первое число 5 позиция до 4 после него идет 5 цифра
    /// соотвественно если цифр 2 то будут задействованы 0 и 1 позиции
    /// если бы отображались бы цирфы то надо бы считать координату так
    /// для первой 7 для последней 0 уменьшая каждый раз на кол-во цирф от текущего значения
    /// во вретором случае для первого номер свой камим берем и идем к 7
    /// так же при аудалении цирфы
    /// </summary>
    private float[] xPos;

    [System.NonSerialized]
    public int numberDigits;

    [SerializeField]
    [HideInInspector]
    MeshFilter[] filterNums;
    [SerializeField]
    [HideInInspector]
    Renderer[] renderNums;

    /// <summary>
    /// Caches components and the prefab x of every slot, so Reset can restore them after pivot
    /// moves. Renderer.material gives each renderer its own material instance, so colour changes
    /// leave the shared material untouched.
    /// </summary>
    public void Initiate(wNumber clone) {
        isInitiate = true;
        cachedThis = clone;
        cachedGameObject = base.gameObject;
        cachedGameObject.name = ID;
        cachedGameObject.tag = "BrameroDelete";
        cachedTransform = base.transform;
        cachedIItemPul = cachedGameObject.GetComponent(typeof(IItemPul<wNumber>)) as IItemPul<wNumber>;
        if (isEffect)
        {
            cachedEffect = cachedGameObject.GetComponent(typeof(wInterfaceNumber)) as wInterfaceNumber;
        }

        saveLocalScale = cachedTransform.localScale;
        int count = renderNums.Length;
        saveMaterials = new Material[count];

        saveTransforms = new Transform[count];

        xPos = new float[count];

        for (int i = 0; i < count; ++i)
        {
            renderNums[i].enabled = false;
            saveMaterials[i] = renderNums[i].material;
            saveTransforms[i] = renderNums[i].transform;
            xPos[i] = saveTransforms[i].localPosition.x;
            saveMaterials[i].color = defaultColor;
        }

        // The prefab gap between digit slot 5 and icon slot 6. It is reused to place the icon next
        // to whichever slot ends the number.
        offsetIconX = xPos[indexRendererIcon] - xPos[indexRendererIcon - 1];
    }
    /// <summary>
    /// Возвращает префаб в исходное состояние
    /// </summary>
    public void Reset()
    {

        // Hides every slot and puts each one back at its prefab x.
        cachedTransform.localScale = saveLocalScale;
        int count = renderNums.Length;

        for (int i = 0; i < count; ++i)
        {
            renderNums[i].enabled = false;
            saveTransforms[i].LocalSetX(xPos[i]);
        }
    }

    #region Draw
    /// <summary>
    /// Изменения внешнего вида для одного из символов
    /// </summary>
    /// <param name="index">Индекс элемента в массиве</param>
    /// <param name="indexMesh">Меш для смены</param>
    /// <param name="color">Цвет окраски</param>
    void Change(int index, int indexMesh, Color color ){
        filterNums[index].mesh = listMeshes[indexMesh];
        saveMaterials[index].color = color;
        renderNums[index].enabled = true;
    }

    /// <summary>
    /// Собирает ресурс из элементов
    /// 
    /// индекс меша = иконка +13
    /// </summary>
    /// <param name="value">Данные которые отображать on empty</param>
    /// <param name="indexIcon">Индекс иконки в мешах</param>
    public void Apply(int value, int indexIcon)
    {
        if(!isInitiate)
            Initiate(this);
        



        string digits = Mathf.Abs(value).ToString();
        numberDigits = digits.Length;

        // Values above five digits, 100000 and beyond in size, return with nothing drawn and no
        // effect played.
        if (numberDigits > maxCountNumbers)
        {
            return;
        }
        int indexFilter = 0;
        int numRenders = numberDigits;
        
        if (isSign)
        {
            ++numRenders;
        }

        // negativeColor applies only when a sign is shown.
        Color color = isSign && value < 0 ? negativeColor : defaultColor;

        if (isSign)
        {

            // The sign mesh is 10 + increment: 10 for zero or positive, 11 for negative, 12 when
            // equalSign.
            int increment = equalSign ? 2 : value > -1 ? 0 : 1;

            Change(0, offsetSignMesh + increment, color);
            ++indexFilter;
        }

        //цифры

        int count = 0;
        while (count < numberDigits)
        {
            // Subtracting 48 ('0') turns the character into its digit, which is also its mesh
            // index: '7' gives 7.
            int mesh = digits[count++] - 48;
            Change(indexFilter, mesh, color);
            ++indexFilter;
        }

        int size = indexFilter;

        switch (pivot)
        {
            // Right: every used slot sits at its own prefab x.
            case Pivot.Right:
                for (int j = 0; j < size; ++j)
                {
                    saveTransforms[j].LocalSetX(xPos[j]);
                }
                break;
            case Pivot.Left:

                // Left: the last used slot goes to xPos[5] and earlier ones step back. For a sign
                // and two digits, slots 2, 1 and 0 take xPos[5], xPos[4] and xPos[3].
                int posMax = maxCountNumbers;
                while (size > 0)
                {
                    saveTransforms[--size].LocalSetX(xPos[posMax]);
                    --posMax;
                }
                break;
            case Pivot.Center:

                // Center: every used slot is offset by half the span between slot 0 and the last
                // used slot.
                float overPosition = (xPos[0] - xPos[size - 1]) * 0.5f;

                while (size > 0)
                {
				saveTransforms [--size].LocalSetOffsetX (overPosition);
                }
                break;
        }

        if (isIcon)
        {
            //Indicators

            if (indexIcon > -1)
            {
				// Icon meshes start at listMeshes[13], so icon 2 uses mesh 15.
				filterNums [indexRendererIcon].mesh = listMeshes [indexIcon + offsetIconMesh];
            }


            // Places the icon offsetIconX before slot 0, offsetIconX after the last used slot, or
            // midway between them.
            switch (pivotIcon)
            {
                case Pivot.Left:
                    saveTransforms[indexRendererIcon].LocalSetX(saveTransforms[0].localPosition.x - offsetIconX);
                    break;
                case Pivot.Right:
                    saveTransforms[indexRendererIcon].LocalSetX(saveTransforms[indexFilter - 1].localPosition.x + offsetIconX);
                    break;
                case Pivot.Center:
                    float localPosition_x = (saveTransforms[indexFilter - 1].localPosition.x - saveTransforms[0].localPosition.x) * 0.5f
                                + saveTransforms[0].localPosition.x;
                    saveTransforms[indexRendererIcon].LocalSetX(localPosition_x);
                    break;
            }
            // The icon is always white, whatever the sign colour.
            saveMaterials[indexRendererIcon].color = Color.white;
            renderNums[indexRendererIcon].enabled = true;
            ++indexFilter;
        }
        if (isEffect)
        {
            // cachedEffect is fetched only when isEffect was true at Initiate.
            cachedEffect.Play(cachedThis);
        }

    }
    #endregion

    #region Icon
    public Renderer Icon
    {
        get
        {
            return renderNums[indexRendererIcon];
        }
    }

    /// <summary>
    /// Toggles every slot, the icon included.
    /// </summary>
    public bool Show
    {
        set
        {
            int i = renderNums.Length;
            while (i > 0)
            {
                renderNums[--i].enabled = value;
            }
        }
    }
    #endregion

    Vector3 saveLocalScale = Vector3.one;
    float offsetIconX = 1;

    
}
