/*
 * Spawns particle objects for characters. SetBugParticle makes one lasting clone per character and
 * records its list index in BugParticalId, while ParticleDieActive spawns a short-lived death
 * effect at a given position and size.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections.Generic;

public class ParticalManager : MonoBehaviour
{
    public static ParticalManager Instance;
    public GameObject ParticleTemplate;
    public GameObject ParticleDieTemplate;
    public List<GameObject> _listParticle;
    void Awake()
    {
        Instance = this;
    }
    public void Init()
    {
        _listParticle = new List<GameObject>();
    }

    public void SetBugParticle(Character MainBug)
    {
       
        GameObject clone = Instantiate(ParticleTemplate, ParticleTemplate.transform.position, ParticleTemplate.transform.rotation);
        clone.name = MainBug.BugName + "-" + MainBug.BugID;
        // The id is the list count before adding, so it equals the clone's index until
        // RemoveAllParticle resets the list and numbering restarts at 0.
        MainBug.BugParticalId = _listParticle.Count;
        _listParticle.Add(clone);
    }
    public void RemoveAllParticle()
    {
        foreach (var particleObject in _listParticle)
            Destroy(particleObject);
        _listParticle = new List<GameObject>();
    }
    public void ParticleDieActive(Vector3 vectorPosition, Vector3 vectorScale)
    {
        GameObject clone = Instantiate(ParticleDieTemplate, ParticleDieTemplate.transform.position, ParticleDieTemplate.transform.rotation);
        var particleBug = clone;
        particleBug.transform.localPosition = vectorPosition;
        float scale = vectorScale.x;
        // Only the x scale is used, multiplied by 4 on every axis; x = 0.5 gives a uniform scale
        // of 2.
        particleBug.transform.localScale = new Vector3(scale, scale, scale) * 4;
        particleBug.gameObject.GetComponent<ParticleSystem>().Play(true);

        // The effect is destroyed after 2 seconds by the helper coroutine, which runs on this
        // component.
        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(2f, () =>
        {
            Destroy(particleBug.gameObject);
        }));
    }
}
