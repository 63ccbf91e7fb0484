/*
 * Spins a pickup by 2 degrees about y each frame. After ToDie, it swells from scale 70 to 100 over
 * 0.1 s, then leaves Manager_Game.Mas_Money, spawns its burst effect and destroys itself.
 */
using UnityEngine;

public class RotateMoneta : MonoBehaviour {
    public static Quaternion Q1 =  Quaternion.Euler(new Vector3(0, 2, 0));
    public int Index;
    private float ScalarDie;
    private bool DieFlag;
    public GameObject Pre_MoneyBoom;

    void Start() {

    }
    
    void Update() {
        gameObject.transform.rotation = Q1 * gameObject.transform.rotation;
        if (DieFlag) {
            ScalarDie += Time.deltaTime * 10;
            gameObject.transform.localScale = new Vector3(70 + ScalarDie * 30, 70 + ScalarDie * 30, 70 + ScalarDie * 30);
            if (ScalarDie > 1) {
                Manager_Game.Mas_Money.Remove(gameObject);
                Instantiate(Pre_MoneyBoom, gameObject.transform.position, Pre_MoneyBoom.transform.rotation);
                Destroy(gameObject);
            }
        }
    }

    public void ToDie() {
        DieFlag = true;
    }
}
