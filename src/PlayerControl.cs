/*
 * The player plane. It sums keyboard axes and joystick "1" into movement, fires while Space or the
 * fire button is held, and reports its life fraction through GameManager on start and on each hit.
 */
using UnityEngine;

public class PlayerControl : AirPlane_Base
{  
    [SerializeField]
    private Transform boom;
  
    private float speed =5f;

   
    private float delayTime = .3f;
    private float currentTime = .3f;
    public override void Start()
    {
        base.Start();
        // Set after base.Start, so the player stays within ±5 vertically instead of ±7.
        max_V = 5;

        GameManager.Instance.OnShowLIfeValue((float)currentLife / AllLife);
    }



    private void Update()
    {

        // The inputs add, so full keyboard plus full stick doubles the speed; a missing joystick
        // "1" logs an error and adds zero.
        float speed_H = Input.GetAxis("Horizontal")+ JoystickManager.GetJointValue("1").x;
        float speed_V = Input.GetAxis("Vertical")+JoystickManager.GetJointValue("1").y;
        Move(speed_H * speed * Time.deltaTime, speed_V * speed * Time.deltaTime);


        if (Input.GetKey(KeyCode.Space)||ButtonInputMgr.GetButtonDown("fire"))
        {
            // The timer runs only while fire is held. Starting at .3 makes the first held frame
            // shoot, and time held after a shot carries over to the next press.
            currentTime += Time.deltaTime;
            if (currentTime > delayTime)
            {
                Shoot(15);
                currentTime = 0;
            }
        }



    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        int index = collision.gameObject.layer;
        if (index == LayerMask.NameToLayer("Anemy"))//怪物的东西呢
        {

            OnBeDamage(2);
        }else if(index== LayerMask.NameToLayer("Bullet_Anemy"))//对方的子弹
        {
            Destroy(collision.gameObject);
            OnBeDamage(1);
        }

    }

    public override void OnBeDamage(int damage)
    {
        base.OnBeDamage(damage);

        GameManager.Instance.OnShowLIfeValue((float)currentLife/AllLife);

    }

    public override void OnDeath()
    {
        // Destroy is deferred to the end of the frame, so the game-over call still runs.
        base.OnDeath();

        GameManager.Instance.OnGameOver();
    }

    public void ShootBoom()
    {
      Transform obj=  Instantiate(boom, this.transform.position, this.transform.rotation);
        obj.GetComponent<Rigidbody2D>().velocity = this.transform.up * 10;
    }


  



}
