/*
 * A bomb that explodes one second after spawning, or earlier on touching an Anemy-layer object.
 * OnDestroy plays the effect and deals 4 damage to every Anemy collider within radius 4.
 */
using UnityEngine;

public class Boom : MonoBehaviour {

    [SerializeField]
    private Transform expare;
   

    private LayerMask mask =0;

    private float moveTime = 1;

    void Start () {

        mask = 1 << LayerMask.NameToLayer("Anemy");


        Destroy(this.gameObject, moveTime);//运行一段时间 爆炸
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Anemy"))
            Destroy(this.gameObject);//撞到后爆炸
    }


    void OnDestroy()
    {
        Transform explosion = Instantiate(expare, this.transform.position, this.transform.rotation);

        Destroy(explosion.gameObject, 2f);//爆炸效果
        
        Collider2D []cols=Physics2D.OverlapCircleAll(this.transform.position,4,mask);//四米内的敌人        

        foreach(Collider2D col in cols)
        {
            // Each collider on the Anemy layer must carry an AnemyControl.
            col.GetComponent<AnemyControl>().OnBeDamage(4);
        }

    }
    

}
