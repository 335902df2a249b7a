using UnityEngine;
using System.Collections;

/// <summary>
/// The M24 gun: each shot makes a bullet at the gun; bulletFired holds for the frame of the shot.
/// The bullet's flight and contact are the engine's physics.
/// </summary>
public class Gun : MonoBehaviour
{
    public bool bulletFired = false;

    public void Shoot()
    {
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.transform.position = transform.position;
        bulletFired = true;
    }
    void LateUpdate()
    {
        bulletFired = false;
    }
}
