/*
 * Moves a bullet along its forward axis at projectileSpeed, unparented so the gun's motion does
 * not carry it. It is destroyed after lifeTime seconds, or 0.2 s after it stops on anything not
 * tagged Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{
    public float projectileSpeed;
    Rigidbody rb;
    public GameObject hitImpact;
    public float lifeTime = 1;
    
    void Awake()
    {
        transform.parent = null;
        rb = GetComponent<Rigidbody>();
        StartCoroutine(LifeSpan());
    }

    // Update is called once per frame
    public void Update()
    {
        // Velocity is reset every frame, so setting projectileSpeed to zero halts the bullet on
        // impact.
        rb.velocity = transform.forward * projectileSpeed;
    }
    
    IEnumerator LifeSpan()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag != "Player"){
            StartCoroutine(delay());
        }
    }

    IEnumerator delay()
    {
        projectileSpeed = 0f;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
