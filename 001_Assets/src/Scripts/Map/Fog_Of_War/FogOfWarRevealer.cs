using UnityEngine;

/// <summary>
/// Unity adds a Collider when this component is attached, and the Collider cannot be removed while
/// the component remains.
/// </summary>
[RequireComponent( typeof( Collider ) )]
public class FogOfWarRevealer : MonoBehaviour
 {
    public bool isOpenArea;                                         // локация открыта

    public bool StartInitialReveal;                             // Начальное раскрытие при старте?
    public bool DynamicMode;                                    // Использовать динамичный режим?


    [SerializeField] private Transform  myTrans;
    [SerializeField]          float     y;                          // по какой высоте(y) будет виден дым

    public           float    revealerRange                 = 1f;       // Дистанция скрытия дыма
    /// <summary>
    /// 1 &lt;&lt; 8 selects layer 8 only.
    /// </summary>
    public LayerMask  layerFogOfWar                  = 1 << 8;   // layer на котором наложен коллайдер на дым
    public float      REVEALER_CIRCLE_SMOOTHNESS    = 0.35f;    // dynamic rebut
    public float      addRangeStep                  = 0.1f;     // step update (initial)

    private Vector3 posCurrent = Vector3.zero;
    private Vector3 posLast    = Vector3.zero;

    [SerializeField] private Vector3 direction                     = new Vector3( 0.6f, -0.6f, 0.6f );    // Расчетная линия коллайдера на дым относительно объекта
    [SerializeField] private bool    useDefaultDirection           = true;
    /// <summary>
    /// Both non-zero components are about 1/√2, so the ray has unit length and points 45° downward
    /// toward +z.
    /// </summary>
    private static           Vector3 defaultDirection              = new Vector3( 0.0f, -0.7071083f, 0.7071083f );


    // Use this for initialization
    System.Collections.IEnumerator Start()
     {
        // ищем куда потом скопируем вершины...
        if ( !FogOfWar.use ) enabled = false;

        // Ray height is captured once here, so later vertical movement does not change it.
        y = current.position.y;
        if ( useDefaultDirection ) direction = defaultDirection;

        // The first reveal happens one second after Start, not immediately.
        yield return new WaitForSeconds( 1 );

        // считаем самые первые вершины для обновления
        if ( StartInitialReveal ) InitialReveal();
     }

	// Update is called once per frame
    void Update()
     {
        if ( !DynamicMode ) return;

        // получаем текущую позицию объекта
        posCurrent = current.position;

        // проверяем перешли ли в новую позицию
        if ( ( posCurrent - posLast ).sqrMagnitude > 0.01f )
         {
            // Only reached after moving more than 0.1 units (squared distance 0.01) since the last
            // sample.
            posLast = posCurrent;

            // отправляем запросы на обновления вершин выбранно области (круговой)
         
            for ( float j = 0; j <= 2 * Mathf.PI; j += REVEALER_CIRCLE_SMOOTHNESS / revealerRange)
             {
                // The angular step is smoothness divided by range, keeping sample spacing near
                // 0.35 units on the circle: range 1 gives 18 samples, range 5 gives 90.
                RevealFogOFWarAt( posCurrent.x + Mathf.Cos( j ) * revealerRange, posCurrent.z + Mathf.Sin( j ) * revealerRange, false );
             }
         }
     }

    [ContextMenu( "InitialReveal" )]
    public void InitialReveal()
     {
        // Runs once per revealer. Ticking isOpenArea in the Inspector skips the initial reveal
        // entirely.
        if ( isOpenArea ) return;
        isOpenArea = true;

        // определяем локацию
        posCurrent = current.position;

        // открываем текущую позицию
        RevealFogOFWarAt( posCurrent.x, posCurrent.z, false ); // что бы не было ступенчатого края - покрывем её

        // и постепенно покрываем все вершины относительно текущей позиции
        float j = 0, i;

        // Rings run from radius 0 to revealerRange in addRangeStep steps, with 63 samples each.
        // With range 1 and step 0.1 that is about 11 rings, all raycast in one frame.
        while ( j <= revealerRange )
         {
            for ( i = 0; i <= 2 * Mathf.PI; i += FogOfWar.INITIAL_REVEALER_CIRCLE_SMOOTHNESS )
             {
                RevealFogOFWarAt( posCurrent.x + Mathf.Cos( i ) * j, posCurrent.z + Mathf.Sin( i ) * j, false );
            }

            j += addRangeStep;
        }
     }

    // 
    // return Transform; 
    //
    private Transform current
     {
        get
         {
            // Caches the transform. The Unity null check also treats a destroyed reference as
            // missing.
            if ( !myTrans ) myTrans = transform;

            return myTrans;
         }
     }

    /// <summary>
    /// // проверка коллайдера
    /// </summary>
    /// <param name="x">координата x трансформ компонента объекта</param>
    /// <param name="z">координата z трансформ компонента объекта</param>
    private void RevealFogOFWarAt( float x, float z, bool quickReveal )
     {
        RaycastHit hit;

        // если мы не не попали в коллайдер - пропускаем		  
        if ( !Physics.Raycast( new Vector3( x, y, z ), direction, out hit, Mathf.Infinity, layerFogOfWar ) ) return;
		  
        // проверяем объект столкновения
        MeshCollider meshCollider = hit.collider as MeshCollider;
        // Only mesh colliders give a usable triangleIndex. The indices read below assume
        // FogOfWar.use.triangles belongs to the mesh that was hit.
        if ( meshCollider == null || meshCollider.sharedMesh == null ) return;

        // get the 3 vertices ids of the hit triangle.
        int v0 = FogOfWar.use.triangles[ hit.triangleIndex * 3 ];
        int v1 = FogOfWar.use.triangles[ hit.triangleIndex * 3 + 1 ];
        int v2 = FogOfWar.use.triangles[ hit.triangleIndex * 3 + 2 ];

        // Добавляем вершины которые надо скрыть. Дальнейшие операции будут проведены системой обновления.
        FogOfWar.use.AddVertToReveal( v0, quickReveal );
        FogOfWar.use.AddVertToReveal( v1, quickReveal );
        FogOfWar.use.AddVertToReveal( v2, quickReveal );

     }
 }
