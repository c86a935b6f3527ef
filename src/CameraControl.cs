/*
 * Keeps one persistent camera following the main character in local X/Y at a fixed Z offset. After
 * a death not caused by a boom it follows the BugRevenger object instead. Awake keeps a single
 * instance, and OnInit places the camera once. UpdateCamare re-centers it whenever it is called.
 * ShakeCamera must run as a coroutine and re-centers through UpdateCamare on its last step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public static CameraControl Instance;

    public float _offset = 0f;
    public float shakePwr;
    public float shakeDur;

    private void Awake()
    {

        // The first instance survives scene loads. Any later copy destroys its whole GameObject,
        // so only one camera persists.
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void OnInit(float offset)
    {
        _offset = offset;
        Vector3 pos = MainCharacterController.Instance.transform.localPosition;

        // Z takes the stored offset rather than the character's Z, so the camera keeps its fixed
        // distance from the play plane.
        ExtensionHelper.SetLocalRotationX(transform, 180f);

        ExtensionHelper.SetLocalPositionX(transform, pos.x);
        ExtensionHelper.SetLocalPositionY(transform, pos.y);
        ExtensionHelper.SetLocalPositionZ(transform, _offset);
    }

    public void UpdateCamare()
    {
        // While the pause panel is active the camera holds its current position.
        if (PanelPause.Instance._isActive) return;
        Vector3 pos = MainCharacterController.Instance.transform.localPosition;

        if (MainCharacterController.Instance.YouDie && !MainCharacterController.Instance._isDieByBoom)
        {
            ExtensionHelper.SetLocalPositionX(transform, MainCharacterController.Instance.BugRevenger.transform.localPosition.x);
            ExtensionHelper.SetLocalPositionY(transform, MainCharacterController.Instance.BugRevenger.transform.localPosition.y);
        }
        else
        {

            ExtensionHelper.SetLocalPositionX(transform, pos.x);
            ExtensionHelper.SetLocalPositionY(transform, pos.y);

        }
    }

    public IEnumerator ShakeCamera()
    {
        int count = 0;
        // Runs shakeDur*10 steps spaced shakeDur/10 seconds apart. For example, shakeDur 0.5 gives
        // 5 steps 0.05 s apart. Each step adds a random offset of length up to shakePwr to world
        // X/Y, and the offsets accumulate rather than reset.
        for (int i = 0; i < shakeDur * 10; i++)
        {
            yield return new WaitForSeconds(shakeDur / 10);
            count++;
            var ShakePos = Random.insideUnitCircle * shakePwr;
            transform.position = new Vector3(transform.position.x + ShakePos.x, transform.position.y + ShakePos.y, transform.position.z);
            // On the last step the camera snaps back to its followed target, dropping the
            // accumulated jitter.
            if (count >= shakeDur * 10)
            {
                UpdateCamare();

            }
        }
    }
}
