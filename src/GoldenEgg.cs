/*
 * A Bird-tagged collision hides this sprite and starts effectFunc every frame. That fades in
 * backdrop, ray and egg sprites and spins the ray. Once the egg is opaque, it fades the backdrop
 * and lifts the egg faster each frame until y exceeds 50.
 */
using UnityEngine;

public class GoldenEgg : MonoBehaviour
{
    public GameObject cam;
    public GameObject effect;
    public GameObject effectEgg;
    public GameObject effectRay;
    Vector2 eggPosition;
    bool doEffect;
    bool fadeIsDone;
    float speed = 0.01f;
    Vector3 rotationEuler;
    public void effectFunc()
    {
        Color EffectAlpha = effect.GetComponent<SpriteRenderer>().color;
        Color EggAlpha = effectEgg.GetComponent<SpriteRenderer>().color;
        Color RayAlpha = effectRay.GetComponent<SpriteRenderer>().color;
        // Backdrop and ray brighten only up to about half alpha, and they stop for good once the
        // egg fade is done.
        if(effect.GetComponent<SpriteRenderer>().color.a <= 0.5 && !fadeIsDone)
        {
            EffectAlpha.a += 0.005f;
            RayAlpha.a += 0.005f;
        }
        EggAlpha.a += 0.005f;
        effect.GetComponent<SpriteRenderer>().color = EffectAlpha;
        effectEgg.GetComponent<SpriteRenderer>().color = EggAlpha;
        effectRay.GetComponent<SpriteRenderer>().color = RayAlpha;

        // From alpha 0 at 0.005 per frame this takes 200 frames; the fades ignore frame time,
        // unlike the ray's 45-degree-per-second spin.
        if (effectEgg.GetComponent<SpriteRenderer>().color.a >= 1){
            fadeIsDone = true;
        }
        if (effectEgg.transform.position.y <= 50)
        {
            rotationEuler += Vector3.forward * 45f * Time.deltaTime;
            effectRay.transform.rotation = Quaternion.Euler(rotationEuler);
        }

        if (fadeIsDone && effectEgg.transform.position.y <= 50)
        {
            EffectAlpha.a -= 0.003f;
            effect.GetComponent<SpriteRenderer>().color = EffectAlpha;
            eggPosition = effectEgg.transform.position;
            eggPosition.y += speed;
            // The per-frame rise grows by 0.01 (0.01, 0.02, 0.03), so after n frames the egg has
            // climbed 0.01·n(n+1)/2.
            speed += 0.01f;
            effectEgg.transform.position = eggPosition;
        }
        

    }
    void OnCollisionEnter2D(Collision2D colInfo)
    {
            if (string.Equals(colInfo.gameObject.tag, "Bird"))
            {
               doEffect = true;
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
    }
    public void Update()
    {
        if(doEffect)
        {
            effectFunc();
        }
    }
    
    
}
