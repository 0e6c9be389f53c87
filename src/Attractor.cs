/*
 * Makes one copy of the particle-system prefab at each start point and keeps them under this
 * object. Each physics step it turns every particle's velocity by a fixed angle about the x axis.
 * After a 15-second warm-up, each frame it checks whether this object is inside a box built around
 * the camera's view, and pauses or resumes all copies to match. SetBounds works out the box
 * corners once, in camera-local space, and CheckTheShipPosition maps them into world space each
 * frame. The `paused` flag is shared by FixedUpdate, Pause and Resume.
 */
using UnityEngine;

public class Attractor: MonoBehaviour
{
    [SerializeField]
    float angle = 0.23f;
    private Camera camera;
    private Bounds currentBounds = new Bounds();


    [SerializeField]
    GameObject system;
    [SerializeField]
    Transform[] startPoints;
    private ParticleSystem[] particleSystems;
    ParticleSystem.Particle[] particles;
    ParticleSystem.Particle tempParticle;

    private bool warmingUp = true;
    private Bounds visibleBounds;

    bool paused = false;

    void Awake()
    {
        particleSystems = new ParticleSystem[startPoints.Length];
        for (int i = 0; i < startPoints.Length; i++)
        {
            var obj = Instantiate(system, startPoints[i].position, startPoints[i].rotation) as GameObject;
            particleSystems[i] = obj.GetComponent<ParticleSystem>();
            particleSystems[i].transform.parent = transform;
            particleSystems[i].Play();
        }
        // The copies are made before the template is switched off, so they stay active while the
        // template itself stops showing or emitting.
        system.SetActive(false);

        camera = Camera.main;
    }

    void Start()
    {
        // Until this call runs, Update skips the visibility check, so every copy keeps playing
        // wherever this object is.
        Invoke("FinishWarmingUp", 15f);
        //모든 계산을 Visible Area안에서 할 수 있도록 Bounds를 만들어서 Attractor가 그 안에 있는지 체크해준다.
        SetBounds();
    }

    void Update()
    {
        if (!warmingUp)
        {
            CheckTheShipPosition();
        }
    }

    void FixedUpdate()
    {
        if (!paused)
        {
            foreach (var particleSystem in particleSystems)
            {
                // The array is sized to the live count at that moment and is rebuilt each step, so
                // its length follows the systems as they grow and shrink.
                particles = new ParticleSystem.Particle[particleSystem.particleCount];
                var particleCount = particleSystem.GetParticles(particles);
                for (var i = 0; i < particleCount; i++)
                {
                    tempParticle = particles[i];
                    // This rotates each velocity by `angle` degrees about the x axis. At 50 fixed
                    // steps per second, 0.23 degrees per step adds up to about 11.5 degrees per
                    // second of curl.
                    tempParticle.velocity = Quaternion.Euler(angle, 0, 0) * tempParticle.velocity;
                    particles[i] = tempParticle;
                }
                particleSystem.SetParticles(particles, particleCount);
            }
        }
    }

    void FinishWarmingUp()
    {
        warmingUp = false;
    }

    void Pause()
    {
        foreach (var ps in particleSystems)
        {
            ps.Pause();
        }
        paused = true;
    }

    void Resume()
    {
        foreach (var ps in particleSystems)
        {
            ps.Play();
        }
        paused = false;
    }

    //얘는 카메라가 움직일때만 체크 해줘도 된다!
    void CheckTheShipPosition()
    {
        // `visibleBounds` holds corners relative to the camera. TransformPoint moves them to where
        // the camera is now, so the box follows the camera as it moves.
        currentBounds.min = camera.transform.TransformPoint(visibleBounds.min);
        currentBounds.max = camera.transform.TransformPoint(visibleBounds.max);
        // Expand adds 20 to the size on each axis, which is a margin of 10 on every side.
        currentBounds.Expand(20f);

        if (currentBounds.Contains(transform.position))
        {
            if (paused)
            {
                Resume();
            }
        }
        else
        {
            if (!paused)
            {
                Pause();
            }
        }
    }

    void SetBounds()
    {
        visibleBounds = new Bounds();
        //최소점의 위치를 정해주고
        visibleBounds.min = camera.ViewportToWorldPoint(Vector3.zero);
        //최소점이 포인트에서 얼마만큼 떨어져 있는지
        visibleBounds.min = camera.transform.InverseTransformPoint(visibleBounds.min);
        //z축은 항상 -10 고정
        visibleBounds.min = visibleBounds.min.CopyChangeZ(-10f);

        visibleBounds.max = camera.ViewportToWorldPoint(Vector3.one);
        //최대점이 포인트에서 얼마만큼 떨어져 있는지
        visibleBounds.max = camera.transform.InverseTransformPoint(visibleBounds.max);
        //z축은 항상 50 고정
        visibleBounds.max = visibleBounds.max.CopyChangeZ(50f);
        // This grows each axis by 1, so every side moves out by 0.5.
        visibleBounds.Expand(1f);
    }
}
