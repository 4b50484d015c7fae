/*
 * Stores the selected role on Playerinfo.PI and in PlayerPrefs. It skips both when PI is null.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public void OnSelectRole(int rol)
    {

        if (Playerinfo.PI != null)
        {
            Playerinfo.PI.role = rol;
            PlayerPrefs.SetInt("MyChar", rol);
        }

    }
}
