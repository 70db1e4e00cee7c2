/*
 * A spider projectile. When it touches Rima it plays its hit sound, deals 8 damage, and freezes
 * with its collider off. When it touches the Ground layer it stops and turns its collider off
 * after DelayColOff seconds. Either way it plays the explosion and stops its smoke trail.
 * SpiderCellingShoot turns the body and collider back on when it fires again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderBullet : MonoBehaviour
{
    RimaHealth rimaHealth;
    Rigidbody2D ThisBody;
    CircleCollider2D CirCol;
    public AudioSource CollisionAudio;
    public float DelayColOff;
    public ParticleSystem BulletSmoke;
    public ParticleSystem Explode;

    void Start()
    {
        rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();
        ThisBody = gameObject.GetComponent<Rigidbody2D>();
        CirCol = gameObject.GetComponent<CircleCollider2D>();
    }

    void OnTriggerEnter2D(Collider2D Col)
    {
        if(Col.gameObject.name == "Rima")
        {
            CollisionAudio.Play();
            rimaHealth.TakeDamage(8);
            ThisBody.isKinematic = true;
            ThisBody.simulated = false;
            ThisBody.velocity = Vector2.zero;
           CirCol.enabled = false;
            Explode.Play();
            BulletSmoke.Stop();
        }
        if(Col.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            CollisionAudio.Play();
            // Unlike a hit on Rima, the body stays simulated and the collider stays on for
            // DelayColOff seconds.
            StartCoroutine(WaitCol());
            ThisBody.isKinematic = true;
            ThisBody.velocity = Vector2.zero;
            Explode.Play();
            BulletSmoke.Stop();
        }
    } 

    IEnumerator WaitCol()
    {
        yield return new WaitForSeconds(DelayColOff);
        CirCol.enabled = false;
    }
}
