/*
 * Trade panel shown over a trader for a single offer. Initiate stores the trader and a three-part
 * offering and fills the icons: index 0 is what the player receives, 1 is what the player pays,
 * and 2 is a bonus awarded along with index 0. An artefact is shown as a 3D item with a tooltip.
 * Clicks reach OnClickUp, which checks that the player can pay and then either asks a question for
 * artefacts or calls MakeDeal. MakeDeal pays, awards and counts down the remaining goods until the
 * panel hides.
 */
using UnityEngine;
using System;

public class InterfaceTrader : MonoBehaviour, Clickable
{
    public const string IDDealQuestion = "BuyArtefactTrader";

    /// <summary>
    /// Kept from each mTweenColorScale.Play call so that repeated refusals reuse the same tween
    /// component.
    /// </summary>
    private mTweenColorScale tween;

    /// <summary>
    /// Set by OnClickUp when an artefact question opens, and cleared at the end of MakeDeal.
    /// </summary>
    private static InterfaceTrader instance = null;
    public static InterfaceTrader Instance
    {
        get { return instance; }
        set { instance = value; }
    }
    [NonSerialized]
    public Trader trader;


    private Transform cachedTransform;
    [SerializeField]
    private pTooltipDefault tooltipArtefact;

    private static Quaternion defaultRotation = Quaternion.Euler(315, 0, 0);


    private bool _Show;
    public bool Show
    {
        set
        {
            // Update reads _Show, so the rotation is pinned only while the panel is visible.
            _Show = value;
            traiderInterface.SetActive(value);

            // иконка лодки
            if (value && Manager.typeCurrentLocation == _DataLocation.TypeLocation.Outpost)
            {
                Ico_Boat.Instance.Init();
            }
        }
    }

    [SerializeField]
    private GameObject traiderInterface;
    [SerializeField]
    private wNumber goodsGet;
    [SerializeField]
    private wNumber goodsOffer;
    [SerializeField]
    private Transform indicatorRotate;

    private int startCountGoods  = 1;
    public int currentCountGoods = 1;

    [NonSerialized]
    public cResource[] offering;

    [SerializeField]
    private Renderer artefactItem;

    public void OnHoverPointer(bool isOver)
    {

    }

    public bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
    {
        // Clicks are ignored while the game is paused (time scale 0).
        if (Time.timeScale == 0) return false;


        // if the goods have run out, nothing will be done
        if (currentCountGoods < 1) return false;



        // A click with id 0 keeps the trader parked for at least another 5 seconds.
        if(id == 0 && trader.TimeParking < 5) trader.TimeParking = 5; 



		// When the player cannot cover offering[1], a message appears and the cost icon pulses red
		// at 1.2 scale for 0.2 seconds.
		if(!Player.isEnough(offering[1]))
		{
            BrameroSpeak.ShowMessage(LangXML.Label(109));            
            tween = mTweenColorScale.Play(tween, goodsGet.Icon.gameObject, Color.red, 1.2f, 0.2f);
			return false;
		}



        // аретфакт потребует вопроса игроку
        if (offering[0].type == EntitiesDataPlayer.pResources.Artefact)
        {
            // An artefact deal is not made here: the question opens under IDDealQuestion and false
            // is returned, which leaves the deal to a later MakeDeal call.
            Instance = this;
            myWin.Panel(_WindowPanel.Window.TooltipDefault, false);
            myWin.QuestionOpen(LangXML.Label(111) + " ", IDDealQuestion);
            return false;
        }


        MakeDeal();
        return true;
	}




    public void MakeDeal()
	{
        currentCountGoods--;

        // close if used all of the offers
        if (currentCountGoods < 1) Show = false;

        // The indicator turns from 0 to -180 degrees as goods run out: with 4 goods, one deal
        // leaves 3 and sets -45, and the last deal sets -180.
        TransformEx.LocalSetRotateZ(indicatorRotate, -180 * (1 - (float)currentCountGoods / startCountGoods));

        myAwards.BonusWorld(new cResource[] { offering[0], offering[2] }, indicatorRotate.position.OffsetY(-13));

        wNumberManager.Create("BonusGameWorld", -offering[1].count, (int)offering[1].type, indicatorRotate.position.OffsetY(13));

		Player.Add(-offering[1], false);
        if (offering[0].type == EntitiesDataPlayer.pResources.Artefact) myWin.Panel(_WindowPanel.Window.TooltipDefault, false);

        // The quest counter advances by the received and paid counts added together.
        mQuest.UpdateConditions(ManagerTrade.QuestTradeOperationCount, offering[0].count + offering[1].count);
        trader.MakeDeal();
        Instance = null;
	}

	/// <summary>
	/// Listener clicks.
	/// </summary>
	/// <param name="_trader">in main script attached on 'mouseHandler'.</param>
    public void Initiate(Trader _trader, cResource[] _offering, int _countGoods)
    {
		trader = _trader;
		offering = _offering;

        cachedTransform = transform;
        currentCountGoods = startCountGoods = _countGoods;

        // Если есть артефакты, то в первом оффере артефакт
        if (offering[0].type == EntitiesDataPlayer.pResources.Artefact)
        {
            // артефакт показываем в 3д
            artefactItem.material.mainTexture = pDataArtefacts.iconArtefact((pArtefacts.pIdArtefact)offering[0].id);
            goodsOffer.Show = false;
            
            // показ влияний артефакта
            pArtefacts.pIdArtefact artefactId = (pArtefacts.pIdArtefact)offering[0].id;
            pArtefacts.dataArtefact artefactData = null;
            // A linear scan over all artefact data; the last match wins, and no match leaves
            // artefactData null.
            foreach (pArtefacts.dataArtefact data in pDataArtefacts.list)
            {
                if (data.artefact == artefactId) artefactData = data;
            }

            string description = string.Empty;

            for (int i = 0; i < artefactData.influences.Length; i++)
            {
                // One line per influence: its localized description followed by its value.
                description += BrameroLocalizNames.GetArtefactDescription(artefactData.influences[i].type) + " " +
                               artefactData.influences[i].value + '\n';
            }
            tooltipArtefact.Initiate(BrameroLocalizNames.GetArtefactName(artefactId), description);

			artefactItem.enabled = true;
			artefactItem.GetComponent<Collider>().enabled = true;

            // A click on the tooltip goes through the same OnClickUp checks as a click on the
            // panel.
            tooltipArtefact.OnClick += this.OnClickUp;
        }else
        {
            // hide art
			artefactItem.enabled = false;
			artefactItem.GetComponent<Collider>().enabled = false;

            goodsOffer.Apply(offering[0].count, (int)offering[0].type);
        }

        // The price is passed as a negative number so that it reads as a cost.
        goodsGet.Apply(-offering[1].count, (int)offering[1].type);
    }

    void Update()
    {
        if(!_Show) return;
        // Pins the panel to a fixed 315-degree tilt every frame, whatever its parent's rotation.
        cachedTransform.rotation = defaultRotation;
    }
}
