/*
 * Base for the player and enemy planes. It tracks life, fires one bullet per spawn point, clamps
 * movement to a box around the origin and turns damage into a single death. Subclasses call
 * base.Start first so currentLife and thisTransform exist, then extend OnBeDamage and OnDeath.
 */
using UnityEngine;

public class AirPlane_Base : MonoBehaviour {

    public int AllLife;//生命值
    protected int currentLife;
 

    //子弹
    public Transform bullet;

    public Transform[] bulletSpawnPoint;//子弹发射位置

    public Transform explore;//爆炸效果

    protected Transform thisTransform;//自身位置

    //允许的活动范围
    protected float max_H = 2.5f;
    /// <summary>
    /// Half-size of the allowed box: Move keeps world x within ±max_H and y within ±max_V.
    /// </summary>
    protected float max_V = 7f;



    public virtual void Start () {

        currentLife = AllLife;
        thisTransform = transform;      

    }
	


	public virtual void Move(float x,float y)
    {
        // Steps in local space, then pushes back in world space; with max_H 2.5, an x of 3 gets a
        // -0.5 step.
        this.thisTransform.Translate(x,y, 0);

        if (this.thisTransform.position.x < -max_H) {
            this.thisTransform.Translate(-max_H - this.thisTransform.position.x, 0, 0, Space.World);
        }
        if (this.thisTransform.position.x > max_H) {
            this.thisTransform.Translate(-(this.thisTransform.position.x - max_H), 0, 0, Space.World);
        }
        if (this.thisTransform.position.y < -max_V) {
            this.thisTransform.Translate(0, -max_V - this.thisTransform.position.y, 0, Space.World);
        }
        if (this.thisTransform.position.y > max_V) {
            this.thisTransform.Translate(0, -(this.thisTransform.position.y - max_V), 0, Space.World);
        }    
        
	}


    public virtual void Shoot(float bulletSpeed)//发射子弹
    {
        foreach (Transform spawnPoint in bulletSpawnPoint)
        {
            Transform obj = Instantiate(bullet, spawnPoint.position, spawnPoint.rotation);
            // The bullet prefab needs a Rigidbody2D; each bullet flies along its spawn point's up
            // axis and is removed after two seconds.
            obj.GetComponent<Rigidbody2D>().velocity = spawnPoint.up * bulletSpeed;

            Destroy(obj.gameObject,2f);
        }

    }

    /// <summary>
    /// Death fires once, on the hit that takes currentLife from above zero to zero or below.
    /// </summary>
    public virtual void OnBeDamage(int damage)
    {
        currentLife -= damage;

        // With 3 life and 4 damage, -1 <= 0 and -1 + 4 > 0, so OnDeath runs.
        if (currentLife <= 0 && currentLife + damage > 0) {
            OnDeath();
        }
    }

    public virtual void OnDeath()
    {
        Transform explosion = Instantiate(explore, thisTransform.position, thisTransform.rotation);

        Destroy(explosion.gameObject, 2f);

        Destroy(this.gameObject);
    }



  

}
