/*
 * Caches the host object's common components once in Awake, so subclasses read them through
 * properties instead of repeated lookups. It also adds helpers for singleton setup, delayed
 * destruction and throttled updates. A subclass that overrides Awake must call the base version so
 * the properties are filled before use. Both throttle overloads share one accumulator field, so an
 * object should use just one of them in a given update loop.
 */
using System;
using UnityEngine;

public class PineGameObject : MonoBehaviour {

    public GameObject           C_GameObject { get; protected set; }
            
    public Transform            C_Transform  { get; protected set; }
    
    public RectTransform        C_RectTransform { get; protected set; }
    public SpriteRenderer       C_SpriteRenderer { get; private set; }
    public Renderer             C_Render { get; private set; }
    public Animator             C_Animator { get; private set; }
    public Collider2D           C_Collider2D { get; private set; }
    public Collider             C_Collider { get; private set; }
    public ParticleSystem       C_ParticleSystem { get; private set; }

    [Header("Running At Limit FPS (Need Implement into Code)")]
    [Range(1, 60)]
    public float OffScreenRunningLimitFPS = 5f;

    /// <summary>
    /// Time summed since the last allowed off-screen run. It resets to zero whenever a run is
    /// allowed or the object is in view.
    /// </summary>
    protected float _OffScreenRunningFPSUpdateTime = 0f;


    protected virtual void Awake() {
        
        C_GameObject           =  gameObject;
        C_Transform            =  transform;
        // GetComponent returns null for any component the object lacks, so each of these
        // properties may be null.
        C_RectTransform        =  GetComponent<RectTransform>();
        C_SpriteRenderer       =  GetComponent<SpriteRenderer>();
        C_Render               =  GetComponent<Renderer>();
        C_Animator             =  GetComponent<Animator>();
        C_Collider2D           =  GetComponent<Collider2D>();
        C_Collider             =  GetComponent<Collider>();
        C_ParticleSystem       =  GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Fills the caller's static field on the first call. Later instances leave it untouched and
    /// destroy themselves only when isDeleteDuplicate is set.
    /// </summary>
    protected void CreateSingleton<T>(ref T instance, bool isDontDestroyOnUnload = false, bool isDeleteDuplicate = false) where T: class {

        if(instance == null) {
            // The as-cast yields null if this object is not a T, which leaves instance null.
            instance = this as T;

            if(isDontDestroyOnUnload)
                DontDestroyOnLoad(gameObject);
        }
        else {
            if(isDeleteDuplicate)
                DestroyPineGameObject();
        }
    }

    public virtual void DestroyPineGameObject(float delay = 0f) {
        
        Destroy(gameObject, delay);
    }

    /// <summary>
    /// Returns true on every call while in view, passing the frame time through. Off screen it
    /// accumulates time and returns true about OffScreenRunningLimitFPS times per second, handing
    /// back the whole accumulated time so the caller can advance by it.
    /// </summary>
    protected virtual bool CheckRunningLimitFPSAvailable(float updateTime, ref float newUpdateTime, Camera camera) {

        bool isRunningAvailable = false;
        Vector3 pos = camera.WorldToViewportPoint(C_Transform.position);
        // A 0.25 viewport margin on each side counts objects just outside the frame as visible.
        // The z > 0 test requires the point to be in front of the camera.
        bool isVisibleFromCamera = pos.z > 0 && pos.x > -0.25f &&  pos.x < 1.25f &&  pos.y > -0.25f &&  pos.y < 1.25f;

        if(isVisibleFromCamera) {
            isRunningAvailable = true; 
            newUpdateTime = updateTime;
            _OffScreenRunningFPSUpdateTime = 0f;
            return isRunningAvailable;
        }
        else {
            // At the default 5 FPS, delayRunTime is 0.2 s. With 60 FPS frames of about 0.0167 s,
            // roughly the twelfth call reaches 0.2 and returns true with newUpdateTime near 0.2.
            float delayRunTime = 1f / OffScreenRunningLimitFPS;
            _OffScreenRunningFPSUpdateTime += updateTime;

            if(_OffScreenRunningFPSUpdateTime >= delayRunTime) {
                newUpdateTime = _OffScreenRunningFPSUpdateTime;
                _OffScreenRunningFPSUpdateTime = 0f;
                isRunningAvailable = true;
            }
        }

        return isRunningAvailable;
    }

    /// <summary>
    /// Same throttle with no visibility test, so it always runs at the limited rate. newUpdateTime
    /// is written only on calls that return true.
    /// </summary>
    protected virtual bool CheckRunningLimitFPSAvailable(float updateTime, ref float newUpdateTime) {

        bool isRunningAvailable = false;
        float delayRunTime = 1f / OffScreenRunningLimitFPS;
        _OffScreenRunningFPSUpdateTime += updateTime;

        if(_OffScreenRunningFPSUpdateTime >= delayRunTime) {
            newUpdateTime = _OffScreenRunningFPSUpdateTime;
            _OffScreenRunningFPSUpdateTime = 0f;
            isRunningAvailable = true;
        }

        return isRunningAvailable;
    }
}
