/*
 * Handles the worker's tools and coal mining. HitCoal and DigCoal each cast a ray from the mouse
 * through the main camera against coalsLayer. Hitting breaks a coal seam and counts it as ready.
 * Digging loads a ready coal into the wheelbarrow when the barrow is within 4 units. PickUpItem
 * stores which tool was picked and plays the pick-up animation. EquipItem then shows that tool and
 * sets the work state that AnimatorSetUp feeds to the animator every frame.
 */
using UnityEngine;

public enum itemType
{
    Pickaxe,
    Shovel
}

[RequireComponent(typeof(Animator))]
public class WorkerBehaviour : MonoBehaviour
{
    Animator animator;

    [SerializeField] private GameObject _hitParticle;
    [SerializeField] private GameObject _digParticle;

    [SerializeField] private Coal coal;
    [SerializeField] private LayerMask coalsLayer;
    [SerializeField] private AudioClip _hitSound;

    /// <summary>
    /// Once set by EquipItem, nothing in this class sets it back to false.
    /// </summary>
    private bool _equipped;

    [SerializeField] private GameObject _picaxe;
    [SerializeField] private GameObject _shovel;
    [SerializeField] private GameObject _barrow;

    /// <summary>
    /// 0 for the pickaxe, 1 for the shovel; sent to the animator as Work_State.
    /// </summary>
    private float _workState;

    /// <summary>
    /// Holds Pickaxe, the enum's default, until PickUpItem sets it.
    /// </summary>
    private itemType itType;

    /// <summary>
    /// Coals broken but not yet loaded; HitCoal adds one and each loaded coal removes one.
    /// </summary>
    public int readyToDigCoals;
    public int diggedCoals;


    void Start()
    {
        animator = GetComponent<Animator>();
        _picaxe.SetActive(false);
        _shovel.SetActive(false);
    }


    void Update()
    {
        AnimatorSetUp();
    }

    public void HitCoal()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, coalsLayer))
        {
            if (hit.transform.tag == "Coal")
            {
                coal = hit.transform.gameObject.GetComponent<Coal>();
                // Particles spawn for any Coal-tagged hit. They only stay attached, and the coal
                // is only broken, if the hit object has a Coal component.
                GameObject particles = Instantiate(_hitParticle, hit.point, Quaternion.LookRotation(hit.normal));

                if (coal)
                {
                    AudioSource.PlayClipAtPoint(_hitSound, Camera.main.transform.position);
                    particles.transform.parent = coal.gameObject.transform;
                    coal.DestroingCoal();
                    readyToDigCoals++;
                }
            }
        }
    }

    public void DigCoal()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, coalsLayer))
        {
            // Dig particles appear on any hit in the layer; only hits on a coal have them
            // destroyed after one second.
            GameObject particles = Instantiate(_digParticle, hit.point, Quaternion.LookRotation(hit.normal));
            if (hit.transform.tag == "Coal")
            {
                Destroy(particles, 1f);
                var _coal = hit.transform.GetComponent<Coal>();
                if (_coal.readyToDig)
                {
                    // Distance is measured to the assigned barrow object wherever it is: 3.9 units
                    // passes, 4.0 does not.
                    if (Vector3.Distance(gameObject.transform.position, _barrow.transform.position) < 4.0f)
                    {
                        readyToDigCoals -= 1;
                        diggedCoals += 1;
                        FindObjectOfType<WheelBarrow>().AddCoalToContainer(hit.transform.gameObject);
                    }
                    else
                    {
                        FindObjectOfType<UiManager>().ShowAlert("За да товариш въглища, първо вземи количката и се увери, че е близо до готовите за товарене въглища!");
                    }

                }
                else
                {
                    FindObjectOfType<UiManager>().ShowAlert("Първо трябва да счупиш въглищният пласт!");
                }


            }
        }
    }

    void AnimatorSetUp()
    {
        animator.SetFloat("Work_State", _workState);

        if (_equipped)
        {
            // Work stays true only while the left mouse button is held down.
            if (Input.GetMouseButton(0))
            {
                animator.SetBool("Work", true);
            }
            else
            {
                animator.SetBool("Work", false);
            }

            animator.SetFloat("Equipped", 1);
        }
        else
        {
            animator.SetFloat("Equipped", 0);
        }
    }
    public void PickUpItem(itemType item)
    {
        _shovel.SetActive(false);
        _picaxe.SetActive(false);
        itType = item;

        // Both tools stay hidden until EquipItem runs, and it shows the one stored here.
        animator.Play("Pick_Up");
    }

    public void EquipItem()
    {
        switch (itType)
        {
            case itemType.Pickaxe:
                _picaxe.SetActive(true);
                _shovel.SetActive(false);
                _workState = 0;
                break;
            case itemType.Shovel:
                _shovel.SetActive(true);
                _picaxe.SetActive(false);
                _workState = 1;
                break;
        }

        _equipped = true;
    }
}
