/*
 * Drives a legacy Animation component from a list of DataClip settings that can be stored as XML
 * attributes. UpdateContent, run from the context menu, syncs that list with the component's
 * animation states. At run time RunningAnimations picks a Blend clip by weight, crossfades to it,
 * waits its computed length and repeats; Play queues a clip that interrupts the wait on the next
 * frame. The cachedAnimation field must already be assigned, because Start uses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class pAnimation : MonoBehaviour
{
    //Замена анимаций
    public enum Running
    {
        /// <summary>
        /// Clips of this kind are chosen at random by weight whenever nothing else is queued.
        /// </summary>
        Blend,
        //запускает анимацию, после чего(заканчивает проигрывать) переходит в профиль с blend анимациями
        Action
    }

    //Режим анимации 
    public enum pWrapMode
    {
        /// <summary>
        /// Loop plays until replaced and Last ends the coroutine after playing. OnceLoop uses loop
        /// wrapping but is still timed by its length.
        /// </summary>
        Once,
        Loop,
        Last,
        Default,
        OnceLoop,
    }

    [System.Serializable]
    public class DataClip
    {
        [XmlAttribute]
        public Running typeRunning;
        [XmlAttribute]
        public pWrapMode wrap;
        /// <summary>
        /// The key for GetClip(string); clips that share an ID are chosen between by weight.
        /// </summary>
        [XmlAttribute]
        public string ID = "ID animation";
        [XmlAttribute]
        public float weight = 1.0f;
        /// <summary>
        /// weight times 100, rounded; set by GetClip.
        /// </summary>
        [System.NonSerialized]
        [XmlIgnore]
        public int percentWeight = 100;
        [XmlAttribute]
        public float length = 1.0f;
        /// <summary>
        /// Set by GetClip from the fade time, length and speed.
        /// </summary>
        [System.NonSerialized]
        [XmlIgnore]
        public float realLength = 1.0f;
        [XmlAttribute]
        public float fadeLength = 0.2f;
        [XmlAttribute]
        public float speed = 1.0f;
        [XmlAttribute]
        public string name = "animation name";
      
        /// <summary>
        /// percentWeight is not copied and keeps its initial 100.
        /// </summary>
        public DataClip(DataClip clone)
        {
            wrap = clone.wrap;
            length = clone.length;
            realLength = clone.realLength;
            name = clone.name;
            ID = clone.ID;
            weight = clone.weight;
            typeRunning = clone.typeRunning;
            fadeLength = clone.fadeLength;
            speed = clone.speed;
        }

        /// <summary>
        /// Only length, name and ID come from the state; other fields keep their defaults.
        /// </summary>
        public DataClip(AnimationState state)
        {
            length = state.length;
            name = state.name;
            ID = state.name;
        }

        public DataClip()
        {

        }
    }


    [SerializeField]
    private Animation cachedAnimation;

    #region  //Edit   block



    public DataClip[] ListAniamtions
    {
        get { return listAnimation; }
        // Null assignments are ignored.
        set { if (value != null) listAnimation = value; }
    }

    [SerializeField]
    private DataClip[] listAnimation;

    [ContextMenu("Update Content")]
    public void UpdateContent()
    {
        cachedAnimation = GetComponent<Animation>();
        if (!cachedAnimation)
        {
            // Searches children, inactive ones included, and takes the first Animation found.
            Animation[] tempAnimationComponents = GetComponentsInChildren<Animation>(true);
            if (tempAnimationComponents != null && tempAnimationComponents.Length > 0)
            {
                cachedAnimation = tempAnimationComponents[0];
            }
            else
            {
                Debug.LogWarning("На объекте нет компонента анимации");
                return;
            }
        }

        if (cachedAnimation != null)
        {
            List<DataClip> createdList = new List<DataClip>();
            foreach (AnimationState animationState in cachedAnimation)
            {
                DataClip dataClip = new DataClip(animationState);
                createdList.Add(dataClip);
            }

            // Existing entries are matched by position: they keep their settings and only get the
            // state's name and length. Extra stored entries are kept, and missing ones are
            // appended.
            if (listAnimation != null && listAnimation.Length > 0)
            {
                int countStored = listAnimation.Length;
                if (countStored < createdList.Count)
                    System.Array.Resize(ref listAnimation, createdList.Count);
                for (int index = 0; index < createdList.Count; index++)
                {
                    if (index >= countStored)
                        listAnimation[index] = createdList[index];
                    listAnimation[index].name = createdList[index].name;
                    listAnimation[index].length = createdList[index].length;
                }
            }                  
            else
            {
                listAnimation = null;
                listAnimation = createdList.ToArray();
            }
        }
    }


    #endregion


    public bool StartPlayBlend; 

    private void Start()
	{
        // The clips keep playing even when the renderer is off-screen.
        cachedAnimation.cullingType = AnimationCullingType.AlwaysAnimate;

		if(StartPlayBlend)
		{
			StartCoroutine("RunningAnimations");
		}
	}

     #region  //Commands Blend Action

    /// <summary>
    /// Blends the clip on layer 1 over 0.4 s, outside the coroutine's sequence.
    /// </summary>
    public void Blend(string idPlay)
    {
        DataClip dataClip = new DataClip(GetClip(idPlay));

        cachedAnimation[dataClip.name].layer = 1;

        cachedAnimation.Blend(dataClip.name, 0.4f);
    }

    public void Play(string idPlay)
    {
        // A copy is stored, so the speed and wrap overrides in the other overload leave the cached
        // entry unchanged.
        currentlyClip = new DataClip(GetClip(idPlay));
        hasChanged = true;
    }

    public void Play(string idPlay, float speed, pWrapMode wrap)
    {
        currentlyClip = new DataClip(GetClip(idPlay));
        currentlyClip.speed = speed;
        currentlyClip.wrap = wrap;
        hasChanged = true;
    }


    /// <summary>
    /// Empty lists give null. Weights 1.0 and 0.5 become 100 and 50, so the roll is 0 to 149; a
    /// roll of 120 passes the first clip (120 ≥ 100), leaves 20 &lt; 50 and picks the second.
    /// </summary>
    private DataClip WeightedChoice(List<DataClip> list)
    {
        DataClip[] array = list.ToArray();

        // выборка с заранее определенным весом
        int listCount = array.Length;
        if (listCount < 1)
        {
            return null;
        }
        else
        {
            if (listCount == 1)
            {
                return array[0];
            }
        }

        int totalPower = 0;

        for (int index = 0; index < listCount; index++)
        {
            totalPower += array[index].percentWeight;
        }

        int index2 = Random.Range(0, totalPower);

        for (int index = 0; index < listCount; index++)
        {
            if (index2 < list[index].percentWeight)
            {
                index2 = index;
                break;
            }
            else
            {
                index2 -= array[index].percentWeight;
            }
        }

        return array[index2];
    }




    /// <summary>
    /// Stops the coroutine by name, which works because Start launched it by name.
    /// </summary>
    public void Stop()
    {
        StopCoroutine("RunningAnimations");
    }

    #endregion

    /// <summary>
    /// Each key's list is built on its first lookup and reused later, so later edits to
    /// listAnimation do not reach it.
    /// </summary>
    private Dictionary<string, List<DataClip>> sortedIDDataClip = new Dictionary<string, List<DataClip>>();

    private Dictionary<Running, List<DataClip>> sortedActionDataClip = new Dictionary<Running, List<DataClip>>();

    public DataClip GetClip(Running typeRunning)
    {
        if (!sortedActionDataClip.ContainsKey(typeRunning))
        {
            List<DataClip> tempListRunning = new List<DataClip>();
            foreach (DataClip data in listAnimation)
            {
                if (data.typeRunning == typeRunning)
                {
				   // Fade time plus the rest of the clip at its speed: length 2, fade 0.2, speed 2
				   // gives 0.2 + 1.8/2 = 1.1 s.
				   data.realLength = data.fadeLength+(data.length-data.fadeLength)/data.speed;
                    data.percentWeight = Mathf.RoundToInt(100.0f*data.weight);
					tempListRunning.Add(data);
                }
            }
            sortedActionDataClip.Add(typeRunning, tempListRunning);
        }

        return WeightedChoice(sortedActionDataClip[typeRunning]);
    }

    public DataClip GetClip(string id)
    {
        if (!sortedIDDataClip.ContainsKey(id))
        {
            List<DataClip> tempListRunning = new List<DataClip>();
            foreach (DataClip data in listAnimation)
            {
                if (data.ID == id)
                {
                    data.realLength = data.fadeLength + (data.length - data.fadeLength) / data.speed;
                    data.percentWeight = Mathf.RoundToInt(100.0f * data.weight);
                    tempListRunning.Add(data);
                }
            }
            sortedIDDataClip.Add(id, tempListRunning);
        }

        return WeightedChoice(sortedIDDataClip[id]);
    }

   
    private DataClip currentlyClip;

    private bool hasChanged = false;

    //Coroutine RunningAnimations anim_Blend
    public IEnumerator RunningAnimations()
    {
        DataClip _clip = GetClip(Running.Blend);
        
        while (true)
		{

			if (hasChanged)
            {
                hasChanged = false;
                _clip = currentlyClip;
            }
			

            cachedAnimation[_clip.name].speed = _clip.speed;
            cachedAnimation[_clip.name].wrapMode = ToWrapMode(_clip.wrap);

            bool loop = _clip.wrap==pWrapMode.Loop;
            // Loop clips have no end time; only a Play call replaces them.
            float endPlayTime = loop ? 1 : _clip.realLength + Time.time;

            cachedAnimation.CrossFade(_clip.name, _clip.fadeLength);

            // Waits until Play queues a clip or the clip's time runs out.
            while (!hasChanged && (loop || Time.time < endPlayTime) )
				{
					yield return null;
				}
           
            // A Last clip stops the sequence and stays on its final state.
            if (_clip.wrap == pWrapMode.Last)          
            yield break;

            _clip = GetClip(Running.Blend);
        }
    }

    private WrapMode ToWrapMode(pWrapMode pWrap)
    {
        switch (pWrap)
        {
            case pWrapMode.Loop:
            case pWrapMode.OnceLoop:
                return WrapMode.Loop;
            case pWrapMode.Once:
            case pWrapMode.Last:
                return WrapMode.Once;
            default:
                return WrapMode.Default;
        }
    }

    /// <summary>
    /// The realLength of the clip last queued by Play, which GetClip computed when it picked that
    /// clip.
    /// </summary>
    public float clipLength
    {
        get
        {
            return currentlyClip.realLength;
        }
    }
}
