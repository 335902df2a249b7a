using UnityEngine;
using System.Collections;

/// <summary>
/// The player's rifle: fires the M24 gun and toggles the sniper zoom of the main camera.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public Gun gun;
    public float normalView = 60f, zoomView = 15f;
    public bool zoomed = false;

    void Start()
    {
        gun = GameObject.Find("M24_Gun").GetComponent<Gun>();
    }
    public void Shoot()
    {
        gun.Shoot();
    }
    public void Zoom()
    {
        zoomed = !zoomed;
        if (zoomed)
        {
            Camera.main.fieldOfView = zoomView;
        }
        else
        {
            Camera.main.fieldOfView = normalView;
        }
    }
}
