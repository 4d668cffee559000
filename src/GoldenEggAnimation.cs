/*
 * Once a Bird-tagged object collides, this sprite hides and effectFunc runs each frame. The
 * backdrop, ray and egg sprites fade in and the ray spins. Then the opaque egg rises ever faster
 * while the backdrop fades, and rising and spinning stop above y 50. It matches GoldenEgg except
 * for a quicker backdrop fade.
 */
using UnityEngine;

public class GoldenEggAnimation : MonoBehaviour
{
    public GameObject cam;
    public GameObject effect;
    public GameObject effectEgg;
    public GameObject effectRay;
    /// <summary>
    /// Vector2, so writing it back to the egg's transform sets z to 0.
    /// </summary>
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
        if(effect.GetComponent<SpriteRenderer>().color.a <= 0.5 && !fadeIsDone)
        {
            EffectAlpha.a += 0.005f;
            RayAlpha.a += 0.005f;
        }
        EggAlpha.a += 0.005f;
        effect.GetComponent<SpriteRenderer>().color = EffectAlpha;
        effectEgg.GetComponent<SpriteRenderer>().color = EggAlpha;
        effectRay.GetComponent<SpriteRenderer>().color = RayAlpha;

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
            // At 0.0055 per frame, a backdrop near 0.5 alpha reaches zero in about 90 frames.
            EffectAlpha.a -= 0.0055f;
            effect.GetComponent<SpriteRenderer>().color = EffectAlpha;
            eggPosition = effectEgg.transform.position;
            eggPosition.y += speed;
            speed += 0.01f;
            effectEgg.transform.position = eggPosition;
        }
        

    }
    void OnCollisionEnter2D(Collision2D colInfo)
    {
            if (string.Equals(colInfo.gameObject.tag, "Bird"))
            {
               // Never cleared, so the effect keeps running every frame after the first hit.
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
