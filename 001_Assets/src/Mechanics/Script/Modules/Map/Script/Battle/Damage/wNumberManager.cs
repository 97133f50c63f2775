/*
 * Spawns floating damage numbers from pooled or freshly loaded prefabs and can space out numbers
 * that come from the same source. Create with a delay and a fromWhere key checks when that key
 * last produced numbers, and a call that comes too soon is queued for a later time. The RunQueue
 * coroutine runs on a hidden persistent object made on first use and releases queued batches once
 * Time.time passes their time. The other Create overloads build numbers immediately, reusing a
 * pooled wNumber by id when gPul has one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class wNumberManager : MonoBehaviour
 {
    static wNumberManager use;
    static readonly Quaternion rotateInstant = Quaternion.Euler( 300, 0, 0 );

    static bool wasInitiate = false;

    public struct DataCreateNumber
     {
        public string id;
        public int value;
        public int indexIcon;
        public Vector3 position;

        public DataCreateNumber( string _id, int _value, int _indexIcon, Vector3 _position )
         {
            id = _id;
            value = _value;
            indexIcon = _indexIcon;

            position = _position;
         }
     }

    static bool isRun = false;

    public struct AppearNumberDelay
     {
        public DataCreateNumber[] data;
        public float timeCreate;

        public AppearNumberDelay( float _timeCreate, params DataCreateNumber[] _data )
         {
            data = _data;
            timeCreate = _timeCreate;
         }
     }


    static List<AppearNumberDelay> queueNumbers = new List<AppearNumberDelay>();

    /// <summary>
    /// Maps each fromWhere key to the boxed float time of its latest batch, which may lie in the
    /// future for a queued batch.
    /// </summary>
    static Hashtable tableTimeCreateNumber = new Hashtable();
    static float lastTimeCleaning = 0;
    
    static void Initiate()
     {
        wasInitiate = true;
        // A MonoBehaviour host is needed only to run RunQueue through StartCoroutine;
        // DontDestroyOnLoad keeps the queue alive across scene loads.
        use = new GameObject().AddComponent<wNumberManager>();
        use.name = "_wNumberManager";
        DontDestroyOnLoad( use.gameObject );
     }

    static IEnumerator RunQueue()
     {
        isRun = true;

        float currentTime = 0;

        while ( true )
         {
            yield return new WaitForSeconds( 0.1f );

            // An empty queue ends the coroutine and clears isRun, so the next queued batch starts
            // a new coroutine.
            if ( queueNumbers.Count < 1 )
             {
                isRun = false;
                yield break;
             }

            currentTime = Time.time; // получаем

            // Walks backwards so RemoveAt does not shift entries not yet visited; batches added
            // during the yield go to the end and do not disturb the lower indices.
            for ( int i = queueNumbers.Count; i > 0; )
             {
                AppearNumberDelay number = queueNumbers[ --i ];

                if ( number.timeCreate < currentTime )
                 {
                    // Each due batch waits one frame first, so several due batches are built over
                    // successive frames.
                    yield return null;
                    Create( number.data );
                    queueNumbers.RemoveAt( i );
                 }
             }           
         }
     }


    public static void Create( string id, int value, int indexIcon, Vector3 _Position )
     {
        Create( new DataCreateNumber( id, value, indexIcon, _Position ) );
     }
        
    public static void Create( float delay, string fromWhere, params DataCreateNumber[] dataNumber )
     {
        if ( !wasInitiate )
         {
            Initiate();
         }

        float time = Time.time;

        // A null or empty key skips the spacing and builds the numbers at once.
        if ( !string.IsNullOrEmpty( fromWhere ) )
         {
            bool containsKey = false;

            // At most once per 10 seconds of Create calls, entries older than 10 s are purged;
            // they are collected first because a Hashtable cannot change during foreach. The scan
            // stops at a fresh match for this key, so later stale entries wait for the next purge.
            if ( time - lastTimeCleaning > 10 )
             { // каждые 10 секунд удаляем старые записи
                List<object> keysRemove = new List<object>();
                int i = 0;

                foreach ( DictionaryEntry entry in tableTimeCreateNumber )
                 {
                    if ( time - (float)entry.Value > 10 )
                     {
                        keysRemove.Add( entry.Key );
                        i++;
                     }
                    else
                     {
                        if ( fromWhere.Equals( (string)entry.Key ) )
                         {
                            containsKey = true;
                            break;
                         }
                     }
                 }

                if ( i > 0 )
                 {
                    foreach ( object key in keysRemove )
                     {
                        tableTimeCreateNumber.Remove( key ); // удаляем
                     }
                 }

                lastTimeCleaning = time;
             }
            else
             {
                containsKey = tableTimeCreateNumber.ContainsKey( fromWhere );
             }


            if ( containsKey )
             {
                float lastTime = (float)tableTimeCreateNumber[ fromWhere ];

                // если заданное время не истекло - добавляем задержку
                float currentTime = time;

                if ( time - lastTime < delay )
                 {
                    // Example: with delay 0.5, the last batch at 10.0 and a call at 10.2, the
                    // batch is queued for 11.0 and 11.0 is stored. A call at 10.3 then sees a
                    // negative gap and is queued for 12.0.
                    currentTime = 2 * delay + lastTime;
                    queueNumbers.Add( new AppearNumberDelay( currentTime, dataNumber ) );

                   if ( !isRun )
                    {
                        use.StartCoroutine( RunQueue() );
                    }
                 }
                else
                 { // создаем
                    Create( dataNumber );
                 }

                tableTimeCreateNumber[ fromWhere ] = currentTime;
                return;
             }
            // создаем 1й раз
            tableTimeCreateNumber.Add( fromWhere, time );
         }

        // создаем
        Create( dataNumber );
     }

    public static void Create( params DataCreateNumber[] dataNumber )
     {
        for ( int i = 0; i < dataNumber.Length; i++ )
         {
            Create( dataNumber[ i ] );
         }
     }

    public static void Create( DataCreateNumber dataNumber )
     {
        wNumber nums = gPul<wNumber>.Get( dataNumber.id );

        if ( nums == null )
         {
            // Without a pooled instance, the prefab is loaded by id from Resources at the fixed
            // tilted rotation and initialised once; pooled instances are only moved and turned.
            nums = ( ( GameObject )Instantiate( Resources.Load( "Prefabs/Parts/NumbersConstruction/" + dataNumber.id ), dataNumber.position, rotateInstant ) ).GetComponent<wNumber>();
            nums.Initiate( nums );
         }
        else
         {
            nums.cachedTransform.position = dataNumber.position;
            nums.cachedTransform.rotation = rotateInstant;
         }

        nums.ID = dataNumber.id;
        nums.Apply( dataNumber.value, dataNumber.indexIcon );
     }

    public static void ToPul( string ID, IItemPul<wNumber> item )
     {
        gPul<wNumber>.Add( ID, item );
     }
 }
