using System;
using UnityEngine;

/// <summary>
/// Fog is a grid of vertex colours. Revealing a vertex fades its alpha to zero over frames, then
/// records it in revealedVerts.
/// </summary>
public class FogOfWar : MonoBehaviour
{
    public const float INITIAL_REVEALER_CIRCLE_SMOOTHNESS = 0.1f;
    public const float REVEALER_CIRCLE_SMOOTHNESS         = 0.35f;
    public       Mesh  mesh;
    [SerializeField] private Renderer cachedRenderer;

    private bool isStartUpdate = false;

    public static Color[] colors;
    [NonSerialized] public int[] triangles;

    [HideInInspector, SerializeField]
    private MeshFilter filter;

    public static FogOfWarRevealer[] revealers;

    public float targetAlpha         = 0.75f;
    public float alphaAnimationSpeed = 0.5f;
    public float gridSize            = 3f;
    public int   xLength             = 10;
    public int   yLength             = 10;

    [SerializeField]
    private Color defaultColor = Color.black;

    private int[] revealedVerts        = new int[ 0 ];
    private int[] initialRevealVerts   = new int[ 0 ];
    private int[] verticesToReveal     = new int[ 0 ];

    int count;

    public static FogOfWar use = null;

    private void Awake()
    {
        use = this;
    }

    void Start()
    {
         Reset();
    }

    private void Update()
    {
        if ( !isStartUpdate ) return;

        // Removing an entry shifts later entries down, so count is re-read and i is stepped back
        // to revisit the shifted slot.
        count = verticesToReveal.Length;
        if ( count > 0 )
        {
            for ( int i = 0; i < count; i++ )
            {
                int index = verticesToReveal[ i ];  // вытаскиваем индекс

                // и понижаем его прозрачность, пока меньше не станет определенного значения
                colors[ index ].a -= alphaAnimationSpeed * Time.deltaTime;

                // Alpha can end slightly below zero. The vertex leaves the animation list and
                // enters the sorted revealed list.
                if ( colors[ index ].a <= 0 )
                {
                    // вершина открыта - вытаскиваем данный элемент целиком
                    ArrayTools.amRemoveAt( ref verticesToReveal, i );
                    count = verticesToReveal.Length;

                    // добавляем его в список открытых
                    ArrayTools.amAddUniqueSorted( ref revealedVerts, index );

                    // компенсируем вычитание индекса элемента
                    i--;
                }
            }

            // обновляем данные сетки
            mesh.colors = colors;
        }
    }

    /// <summary>
    /// Отсчитывает количество элементов (индексов) в цепи от заданного в определенном направлении. Отсчет идет, когда шаг 1. 
    /// Количество отсчитаных в цепочке элементов должны быть радом стоящими индексами.
    /// </summary>
    /// <param name="index">индекс от которого ведем отсчет</param>
    /// <param name="array">массив индексов</param>
    private int LengthInterval( int index, int[] array )
    {
        // Counts consecutive values starting at position index, including that element: for
        // {3,4,5,7} and index 0 the result is 3.
        int result = 1;

        // отсчитываем от заданного индекса вправо (положительное направление)
        for ( int i = array.Length - 1, j = index; j < i; j++ )
        {
            // разница индексов равняется 1 - индексы "радом"
            if ( array[ j + 1 ] - array[ j ] == 1 ) result++;
            else
            {
                // если дальше - возвращаем результат отсчета
                return result;
            }
        }

        return result;
    }

    public static void Reset()
    {
        // Needs an instance whose Awake has set use.
        use._Reset();
    }
    public void _Reset()
    {
        // получаем ссылку на данные сетки
        mesh              = filter.mesh;

        // обнуляем параметры перед обновлением сетки
        defaultColor.a    = targetAlpha;

        // создаем представление сетки - данные о вершинах первоначально окрашиваем в стандартный цвет
        int i = xLength * yLength;
        // One colour per grid cell. Mesh colours must match the mesh vertex count, so xLength *
        // yLength must equal it. Fog starts at targetAlpha, for example 0.75.
        colors = new Color[ i ];
        while ( i > 0 ) colors[ --i ] = defaultColor;

        // обновляем данные
        mesh.colors = colors;

        // параметры сетки
        triangles         = mesh.triangles;

        // настройка векторов вершин
        revealedVerts     = new int[ 0 ];
        initialRevealVerts = new int[ 0 ];
        verticesToReveal  = new int[ 0 ];

        // Update does nothing until the first reset has built the colour array.
        isStartUpdate = true;
    }

    public static bool Show
    {
        set
        {
            // The value is inverted: setting Show to true disables the renderer.
            use.cachedRenderer.enabled = !value;
        }
    }

    public static void OpenArea( params string[] _names )
    {
        for ( int j = _names != null ? _names.Length : 0, i = 0; i < j; i++ )
        {
            OpenArea( _names[ i ] );
        }
    }
    public static void OpenArea( string _name )
    {
        for ( int j = revealers != null ? revealers.Length : 0, i = 0; i < j; i++ )
        {
            // Revealers are matched by GameObject name, and only the first match is used.
            // DynamicMode is switched on even when InitialReveal returns early for an already open
            // area.
            if ( revealers[ i ].name.Equals( _name ) )
             {
                revealers[ i ].InitialReveal();
                revealers[ i ].DynamicMode = true;       // включаем динамичный режим

              return;
             }
        }
    }

    public void EditUpdateData( MeshFilter _filter, int[] _triangles, Color[] _colors )
    {
        triangles = _triangles;
        filter = _filter;
    }

    public FogOfWarRevealer AddRevealer
    {
        set
        { 
            // определяем количество элементов
            string _name = value.name;

            // revealers is static and shared. A second revealer with an existing name is silently
            // ignored, so names must be unique.
            int count = revealers != null ? revealers.Length : 0;
            for ( int i = 0; i < count; i++ )
            {
                // если мы нашли похоже объект - выходим
                if ( revealers[ i ].name == _name ) return;
            }

            // Grows the array by one and copies it on every add.
            Array.Resize<FogOfWarRevealer>( ref revealers, count +  1 );
            revealers[ count ] = value;

            // запускаем начальное скрытие если задано условие
            if ( value.StartInitialReveal ) value.InitialReveal();

        }
    }

    // Раскрыть заданную в буфере вершину
    public void AddVertToReveal( int vertIdx, bool quickReveal )
    {
        // если надо моментально открыть
        if ( quickReveal )
        {
            // Quick reveal clears only vertices still at full fog alpha. Partly faded ones keep
            // their alpha, but every vertex is recorded in initialRevealVerts.
            if ( colors[ vertIdx ].a >= targetAlpha )
            {
                // обнуляем
                colors[ vertIdx ].a = 0f;
                // обновляем данные сетки
                mesh.colors = colors;
            }

            // Quick-revealed vertices never enter the animation list.
            ArrayTools.amAddUnique( ref initialRevealVerts, vertIdx );
            return;
        }

        // если она прозрачная - пропускаем для анимации
        if ( colors[ vertIdx ].a <= 0.0001f ) return;

        // добавляем вершину (без пересечений)
        ArrayTools.amAddUnique( ref verticesToReveal, vertIdx );
    }
}
