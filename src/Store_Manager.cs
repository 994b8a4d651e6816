using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plane store. Plane 0 is owned from the start, plane i after that by the pref "plane" + i set to
/// 1. The selected plane is the pref "selected_plane", 0 when unset.
/// </summary>
public class Store_Manager : MonoBehaviour {

    public static Store_Manager instance;

    public GameObject[] planes, plane_acessaries;
    public Text[] plane_price_texts;
    public int[] plane_prices;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the price of each plane on sale and none for a plane already owned.
    /// </summary>
    public void plane_price_refresh()
    {
        for (int i = 0; i < plane_price_texts.Length; i++)
        {
            if (i == 0 || PlayerPrefs.GetInt("plane" + i) == 1)
            {
                plane_price_texts[i].text = string.Empty;
            }
            else
            {
                plane_price_texts[i].text = "Price : " + plane_prices[i];
            }
        }
    }

    /// <summary>
    /// Shows the selected plane's accessories for the level select and hides the other planes' ones.
    /// </summary>
    public void active_plane_acessaries()
    {
        int selected_plane = PlayerPrefs.GetInt("selected_plane");
        for (int i = 0; i < plane_acessaries.Length; i++)
        {
            plane_acessaries[i].SetActive(i == selected_plane);
        }
    }

    /// <summary>
    /// Shows the selected plane's model again, the others hidden, as the store closes to the menu.
    /// </summary>
    public void enable_plane_OnBack()
    {
        int selected_plane = PlayerPrefs.GetInt("selected_plane");
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i].SetActive(i == selected_plane);
        }
    }
}
