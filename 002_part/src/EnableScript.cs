/*
 * Keeps either the game root or the main menu, depending on whether the client is in a Photon
 * room, then destroys the other root and itself.
 */
using UnityEngine;

public class EnableScript : MonoBehaviour
{

  public GameObject game;
  public GameObject mainMenu;

  public void Awake()
  {
    if (game.activeSelf && mainMenu.activeSelf)
    {
      game.SetActive(false);
    }
    if (PhotonNetwork.room != null)
    {
      Destroy(mainMenu);
      game.SetActive(true);
    }
    else
    {
      Destroy(game);
      mainMenu.SetActive(true);
    }
    Destroy(gameObject);
  }
}
