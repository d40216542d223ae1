/*
 * Keeps an orthographic camera centred between two player transforms and reports a loss when
 * either player's model leaves the view. Each frame it reapplies size, places the camera at the
 * players' midpoint x and, unless freezeY pins it to preferedY, midpoint y, at z -10. It then
 * checks the visibility of each player's first-child Renderer.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public bool freezeY;
    public float preferedY;

    //Targets
    public Transform playerOne;
    public Transform playerTwo;

    private Renderer playerOneRenderer;
    private Renderer playerTwoRenderer;

    public bool isMenu;

    public int size = 6;

    private void Start()
    {
        
    }

    private void Update()
    {
        GetComponent<Camera>().orthographicSize = size;

        // Without both players the camera still takes its size but stops following and skips the
        // visibility check.
        if(playerOne == null || playerTwo == null)
        {
            return;
        }

        // For example, players at x 2 and x 8 put the camera at x 5.
        float positionX = (playerOne.position.x + playerTwo.position.x) / 2;
        float positionY = 0;

        if(!freezeY)
        {
            positionY = (playerOne.position.y + playerTwo.position.y) / 2;
        }
        else
        {
            positionY = preferedY;
        }

        transform.position = new Vector3(positionX, positionY, -10f);

        CheckPlayers();
    }

    private void CheckPlayers()
    {
        if(!playerOneRenderer)
        {
            // Renderers are fetched lazily from child 0, so each player's visible model must be
            // its first child.
            playerOneRenderer = playerOne.GetChild(0).GetComponent<Renderer>();

        }

        if(!playerTwoRenderer)
        {
            playerTwoRenderer = playerTwo.GetChild(0).GetComponent<Renderer>();
        }

        if(!playerOneRenderer.isVisible || !playerTwoRenderer.isVisible)
        {

            // In menus the players may leave the view without a loss.
            if(!isMenu)
            {
                GameController.instance.MakeLoseByOutOfView();
            }
        }
    }

}
