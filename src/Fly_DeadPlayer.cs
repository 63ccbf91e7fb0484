/*
 * Moves this object along a random sideways arc and then removes it. Start saves the starting
 * height, zeroes the y of OldCoord, and picks a target 17 to 20 units to the left or right and
 * SpeedPerson times 5 to 6 units ahead; it also picks a random spin axis and speed. Update raises
 * Scalar by 0.5 per second, places the object along that line with a height that rises and then
 * falls, spins it, flickers its material, and destroys it when Scalar reaches 3, about six seconds
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fly_DeadPlayer : MonoBehaviour
{
    public Vector3 OldCoord;
    public float SpeedPerson;
    Vector3 TargetPos;
    float Scalar;

    float YPos,YSpeed;
    Vector3 RotDelta;
    float SpeedR;
    public List<Material> matList;
    float TimeMorg;
    void Start()
    {
        YPos = OldCoord.y;
        OldCoord.y = 0;
        TargetPos = new Vector3((Random.Range(0, 1000) < 500 ? -17 - Random.Range(0, 100) * 0.03f : 17 + Random.Range(0, 100) * 0.03f), 0, OldCoord.z + SpeedPerson * (5 + Random.Range(0, 100) * 0.01f));
        RotDelta = new Vector3(Random.Range(0, 200) - 100, Random.Range(0, 200) - 100, Random.Range(0, 200) - 100).normalized;
        SpeedR = Random.Range(0f, 1200f) - 600f;
        TimeMorg = 0.3f + Random.Range(0, 20) * 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Scalar < 3)
        {
            // The hundredths digit of Scalar swaps the material every 0.05 of progress until
            // Scalar passes TimeMorg (0.3 to 0.49), so matList needs two entries.
            var Hundredths = (int)(Scalar * 100) % 10;
            if (Hundredths < 5 || Scalar > TimeMorg)
                GetComponent<MeshRenderer>().material = matList[0];
            else
                GetComponent<MeshRenderer>().material = matList[1];

            Scalar += Time.deltaTime * 0.5f;
            YSpeed = 20 - Scalar * 40;
            YPos += YSpeed * Time.deltaTime;
            // Scalar keeps growing past 1, so the object passes TargetPos and continues along the
            // same line to three times the offset.
            gameObject.transform.position = OldCoord + (TargetPos - OldCoord) * Scalar;
            gameObject.transform.position += new Vector3(0, YPos, 0);
            gameObject.transform.rotation = Quaternion.AngleAxis(SpeedR * Time.deltaTime, RotDelta) * gameObject.transform.rotation;
        }
        else
            Destroy(gameObject);
    }
}
