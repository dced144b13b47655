/*
 * Fades this sprite's vertex alpha out or in over one second each, driven by Update from a shared
 * clock that StartFade or StartAppear resets.
 */
using UnityEngine;

public class Masks : MonoBehaviour {

    private const float timeItTakesToFadeOut = 1f;
    private const float timeItTakesToFadeIn = 1f;

    private Uni2DSprite sprite;
    private float currentTime;
    private bool isFading;
    private bool isAppearing;
    private float time = 10f;
    private float fadeValue = 1f;

    void Start () {
        sprite = gameObject.GetComponent<Uni2DSprite>();
    }

    void Update () {
        if (isFading) {
            currentTime += Time.deltaTime;
            if (currentTime <= timeItTakesToFadeOut) {
                // Alpha falls linearly, e.g. at currentTime 0.25 it is 0.75; once past the
                // duration the flag clears and the last value set stays.
                fadeValue = 1f - currentTime / timeItTakesToFadeOut;
                sprite.VertexColor = new Color(1f, 1f, 1f, fadeValue);
            } else {
                isFading = false;
            }
        }
        if (isAppearing) {
            currentTime += Time.deltaTime;
            if (currentTime <= timeItTakesToFadeIn) {
                fadeValue = currentTime / timeItTakesToFadeIn;
                sprite.VertexColor = new Color(1f, 1f, 1f, fadeValue);
            } else {
                isAppearing = false;
            }
        }
    }

    /// <summary>
    /// Clearing the other flag keeps the two fades from running together on the same clock.
    /// </summary>
    void StartFade () {
        currentTime = 0f;
        isAppearing = false;
        isFading = true;
    }

    void StartAppear () {
        currentTime = 0f;
        isFading = false;
        isAppearing = true;
    }
}
