/*
 * Reacts to the ship's collider entering and leaving this trigger. On entry it plays a sound,
 * tweens the material's _ColorizeMultiplier from 1 to 2 over one second and cross-fades to the
 * shake clip. On exit it tweens the value back to 1 and schedules the idle clip one second later.
 */
using UnityEngine;

public class MazePlayAnimationOnTriggerEnter : MonoBehaviour
{
    [SerializeField]
    private Animation animation;

    [SerializeField]
    private string animationToPlayName = "shake";

    private void OnTriggerEnter(Collider other)
    {
        // Only the collider on the panda controller's ship transform counts; anything else passes
        // through without effect.
        if (other == MazePandaController.instance.GetShipTransform.collider)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/maze/mazeFlyOnFlower", Camera.main.transform.position);
            // An idle pending from an earlier exit would cut the shake.
            CancelInvoke("PlayIdleAnimation");
            LeanTweenParams ltParams = new LeanTweenParams();
            ltParams.easeType = LeanTweenType.easeOutCubic;
            LeanTween.value(gameObject, UpdateLitUpValue, 1, 2, 1f, ltParams.ToHash());
            animation.CrossFade(animationToPlayName, 0.3f);
        }
    }

    public void UpdateLitUpValue(float litValue)
    {
        renderer.material.SetFloat("_ColorizeMultiplier", litValue);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == MazePandaController.instance.GetShipTransform.collider)
        {
            LeanTweenParams ltParams = new LeanTweenParams();
            ltParams.easeType = LeanTweenType.easeOutCubic;
            LeanTween.value(gameObject, UpdateLitDownValue, 2, 1, 1f, ltParams.ToHash());
            // Clearing all pending invokes first means that if the ship leaves several times
            // within a second, only one idle switch stays scheduled.
            CancelInvoke();
            Invoke("PlayIdleAnimation", 1.0f);
        }
    }

    private void PlayIdleAnimation()
    {
        animation.CrossFade("idle", 0.3f);
    }

    public void UpdateLitDownValue(float litValue)
    {
        renderer.material.SetFloat("_ColorizeMultiplier", litValue);
    }
}
