/*
 * Animates a pooled damage number. Play stores the wNumber and starts the Fly coroutine, which
 * moves the number along directionFly each frame, shrinks it and restores its scale once, fades
 * its digit and icon materials, and finally calls EndingEffect through End.
 */
using System.Collections;
using UnityEngine;

public class wNumberEffect_v1 : MonoBehaviour, wInterfaceNumber
 {

    wNumber cachedNumber;

    int numberDigits;

    public Vector3 directionFly = Vector3.up;
    [SerializeField]
    float speed = 10;

    [SerializeField]
    float timeFly = 4;

    [SerializeField]
    float scaleChange = 0.15f;
    [SerializeField]
    float scaleTimeEffect = 0.15f;

    float startFade = 0.35f;
    float speedFade = 0.85f;

    public void Play( wNumber number )
     {
        cachedNumber = number;
        // The fade loop covers one more material than numberDigits, starting at index 0.
        numberDigits = cachedNumber.numberDigits + 1;
        StartCoroutine( Fly( timeFly, speed, startFade, speedFade ) );
     }

    void End()
     {
        cachedNumber.EndingEffect();
     }

    IEnumerator Fly( float time, float speed, float startFade, float speedFade )
     {
        float t = 0;
        // Duration comes from the timeFly field: with 4, t rises by 0.25 per second and the loop
        // runs for about 4 seconds.
        float rate = 1.0f / timeFly;
        float alpha = 1;
        float rateScale = 1.0f / scaleTimeEffect;
        float delta = 0;
      byte effectStepScale = 0;
      float t1 = 0;

      Vector3 scaleStart = cachedNumber.cachedTransform.localScale;
        Vector3 scaleEnd = cachedNumber.cachedTransform.localScale * ( 1 - scaleChange );

        Color color = Color.red;
        Vector3 direction = directionFly * speed;

        while ( t < 1.0f )
         {
            // Ждём
            yield return null;
            delta = Time.deltaTime;

            t += rate * delta;

            cachedNumber.cachedTransform.Translate( direction * delta, Space.World );


            // With startFade 0.35 and timeFly 4, fading begins after about 1.4 s; at speedFade
            // 0.85, alpha reaches 0 roughly 1.2 s later.
            if ( t > startFade && alpha > 0 )
             {
                alpha -= delta * speedFade;

                for ( int i = 0; i < numberDigits; i++ )
                 {
                    color = cachedNumber.saveMaterials[ i ].color;
                    color.a = alpha;

                    cachedNumber.saveMaterials[ i ].color = color; 
                 }
                if ( cachedNumber.isIcon )
                 {
                    color = cachedNumber.saveMaterials[ wNumber.indexRendererIcon ].color;
                    color.a = alpha;
                    cachedNumber.saveMaterials[ wNumber.indexRendererIcon ].color = color;
                 }
             }

            if ( effectStepScale < 2 )
             {
                t1 += rateScale * delta;

                // Step 0 lerps from the full scale to the reduced one (0.85 of the start with
                // scaleChange 0.15), and step 1 lerps back, each over scaleTimeEffect seconds;
                // Lerp clamps t1 once it passes 1.
                cachedNumber.cachedTransform.localScale = Vector3.Lerp( effectStepScale < 1 ? scaleStart : scaleEnd, effectStepScale < 1 ? scaleEnd : scaleStart, t1 );

               if ( t1 >= 1 )
                {
                  effectStepScale++;
                  t1 = 0;
                }
             }
        }
      End();
     }
 }
