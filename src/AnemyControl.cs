/*
 * Drives one enemy plane. It drifts sideways with a random step redrawn every one to two seconds,
 * moves along its own up axis at a random speed, and fires in waves. GroupShoot waits a random
 * pause, then for two seconds fires each time the accumulated time passes delayTime. Leaving the
 * bottom edge removes the plane without score, while dying through damage adds one point.
 */
using UnityEngine;
using System.Collections;

public class AnemyControl : AirPlane_Base
{

    private float groupDelayTime;

    private float delayTime;
    private float currentTime;




    private float moveCurrentTimme;

    private float speed_H;
    private float moveSpeed = 2;

    private float moveDelayTime = 1;

    public override void Start()
    {
        base.Start();

        delayTime = Random.Range(0.3f, 0.6f);
        currentTime = delayTime;

        moveSpeed = Random.Range(1f, 2f);

       
        groupDelayTime = Random.Range(0.5f, 2f);//一波敌军的延时时间
        StartCoroutine(GroupShoot());
    }

    private void Update()
    {
        moveCurrentTimme += Time.deltaTime;

        if (moveCurrentTimme > moveDelayTime)
        {
            // speed_H already includes this frame's deltaTime, and it is reused unchanged as the
            // per-frame sideways step until the next draw.
            speed_H = Random.Range(-1f, 1f) * Time.deltaTime;

            moveCurrentTimme = 0;

            moveDelayTime = Random.Range(1f, 2f);
        }

        Move(speed_H, moveSpeed * Time.deltaTime);

        // Move clamps y at -max_V, so y can never drop below it; the check therefore triggers
        // slightly above that bound.
        if (transform.position.y < -max_V + 0.1f)
        {
            Destroy(this.gameObject);
        }
    }
  
    IEnumerator GroupShoot()
    {
        while (true)
        {
            yield return new WaitForSeconds(groupDelayTime);

            float shootTime = 0;

            while (shootTime < 2)
            {
                shootTime += Time.deltaTime;

                currentTime += Time.deltaTime;
                if (currentTime > delayTime)
                {
                    Shoot(10);
                    currentTime = 0;
                }

                yield return new WaitForFixedUpdate();//等到下一次FixedUpdate之后
            }
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {

        int index = collision.gameObject.layer;
        if (index == LayerMask.NameToLayer("Player"))//玩家的东西呢
        {
            OnBeDamage(4);
        }else if(index == LayerMask.NameToLayer("Bullet_Player"))//玩家的子弹
        {
            Destroy(collision.gameObject);
            OnBeDamage(1);

        }

    }


    public override void OnDeath()
    {
        base.OnDeath();

        GameManager.Instance.OnAddScore();
    }



}
