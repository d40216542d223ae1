/*
 * Handles a player's ground check and its contacts with goal and enemy triggers, writing the
 * results into its PlayerController and the shared GameController. Each frame a 0.75-unit downward
 * ray from the player's position sets canJump. Touching End calls MakeWin. Touching an Enemy costs
 * the matching side a life, refreshes both counters, plays a random hit clip, destroys the enemy
 * and spawns a two-second explosion. When either count reaches zero it reports the loss and
 * deactivates every PlayerController.
 */
using UnityEngine;

public class PlayerPhysic : MonoBehaviour
{
    //Dependency
    [Header("Dependencies")]
    PlayerController controller;

    public AudioClip[] hitClips;
    public GameObject explosionParticles;

    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // If Start found no controller, the lookup is retried and this frame is skipped.
        if(!controller)
        {
            controller = GetComponent<PlayerController>();
            return;
        }

        RaycastHit hit;
        Ray ray = new Ray(transform.position, Vector3.down);

        // Any collider within reach counts as ground, so standing on a platform, a box or the
        // other player re-enables jumping.
        if (Physics.Raycast(ray, out hit, 0.75f))
        {            
            controller.canJump = true;
        }
        else
        {
            controller.canJump = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "End")
        {
            GameController.instance.MakeWin();
        }

        if(other.tag == "Enemy")
        {
            // playerOne is tied to the blue count and playerTwo to the red count.
            if(controller.player == PlayerController.Player.playerOne)
            {
                GameController.instance.blueLifesCount -= 1;
            }
            else if(controller.player == PlayerController.Player.playerTwo)
            {
                GameController.instance.redLifesCount -= 1;
            }
            
            // The format "00" pads to two digits, so 3 lives shows as 03.
            GameController.instance.blueLifes.text = GameController.instance.blueLifesCount.ToString("00");
            GameController.instance.redLifes.text = GameController.instance.redLifesCount.ToString("00");

            // The int overload of Random.Range excludes its upper bound, so any index of hitClips
            // can be picked. An empty array would fail here.
            controller.effectsSource.GetComponent<AudioSource>().PlayOneShot(hitClips[Random.Range(0, hitClips.Length)]);

            Destroy(other.gameObject);
            GameObject go = Instantiate(explosionParticles, transform.position, Quaternion.identity);
            Destroy(go, 2f);

            if(GameController.instance.blueLifesCount <= 0 ||
            GameController.instance.redLifesCount <= 0)
            {
                GameController.instance.MakeLoseByOutOfLifes();
                PlayerController[] controllers = FindObjectsOfType<PlayerController>();

                foreach (PlayerController c in controllers)
                {
                    c.gameObject.SetActive(false);
                }
            }
        }
    }
}
