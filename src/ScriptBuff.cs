/*
 * Shows named timed effects as a column of HUD bars. TimeBuf, TimeStartBuf and BufObjects are
 * parallel lists that share one index, so every add or removal must touch all three. Each bar's
 * child width shrinks from 120 in proportion to the time left.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScriptBuff : MonoBehaviour {
    public GameObject Buff;
    public List<float> TimeBuf;
    public List<float> TimeStartBuf;
    public List<GameObject> BufObjects;

    public void UpdateBuff(string name, float TimeToOff) {
        bool FlagToAdd = false;
        for (int i = 0; i < BufObjects.Count; i++) {
            // Matches on the label text. A match refreshes only the remaining time and leaves
            // TimeStartBuf alone. So an effect first set to 10 and refreshed with 5 shows its bar
            // at 60, not 120, on the next frame.
            if (BufObjects[i].GetComponent<Text>().text.CompareTo(name) == 0) {
                TimeBuf[i] = TimeToOff;
                BufObjects[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(120, BufObjects[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.y);
                FlagToAdd = true;
            }
        }
        if (!FlagToAdd) {
            GameObject DestN = (GameObject)Instantiate(Buff, new Vector3(0, 0, 0), Buff.transform.rotation);
            DestN.transform.parent = gameObject.transform;
            if ((StaticInfo.Type_Campany == 1) && (StaticInfo.Current_Level == 1)) {
                // The first level of campaign type 1 starts the column at -214, and every other
                // level starts it at -100. Rows are 33 apart, so a third bar on a normal level
                // sits at -166.
                DestN.GetComponent<RectTransform>().localPosition = new Vector3(0, -214 - 33 * BufObjects.Count, 0);
            }
            else {
                DestN.GetComponent<RectTransform>().localPosition = new Vector3(0, -100 - 33 * BufObjects.Count, 0);
            }
            DestN.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            DestN.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
            DestN.GetComponent<Text>().text = name;
            BufObjects.Add(DestN);
            TimeBuf.Add(TimeToOff);
            TimeStartBuf.Add(TimeToOff);
        }
    }

    /// <summary>
    /// Adds a bar without searching for a name that is already there, so the same label can appear
    /// twice.
    /// </summary>
    public void AddBuff(string name, float TimeToOff) {
        GameObject DestN = (GameObject)Instantiate(Buff, new Vector3(0, 0, 0), Buff.transform.rotation);
        DestN.transform.parent = gameObject.transform;
        DestN.GetComponent<RectTransform>().localPosition = new Vector3(0, ((StaticInfo.Type_Campany == 1) && (StaticInfo.Current_Level == 1) ? -214 : -100) - 33 * BufObjects.Count, 0);
        DestN.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        DestN.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
        DestN.GetComponent<Text>().text = name;
        BufObjects.Add(DestN);
        TimeBuf.Add(TimeToOff);
        TimeStartBuf.Add(TimeToOff);
    }

    void Start () {
    }
	
	void Update () {
        for (int i = 0; i < TimeBuf.Count; i++) {
            if (Time.timeScale != 0) {
                // Dividing by timeScale makes timers run on real time during slow motion. With
                // deltaTime 0.01 at timeScale 0.5, the bar loses 0.02. The branch avoids dividing
                // by zero.
                TimeBuf[i] -= Time.deltaTime / Time.timeScale;
            }
            else {
                TimeBuf[i] -= Time.deltaTime;
            }
            BufObjects[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(120 * TimeBuf[i] / TimeStartBuf[i], BufObjects[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.y);
            // Removing while looping shifts the indices, so only one expired bar is taken out per
            // frame and the loop breaks. The rest are moved back up to the same spacing from the
            // level's base.
            if (TimeBuf[i] < 0) {
                TimeBuf.RemoveAt(i);
                TimeStartBuf.RemoveAt(i);
                Destroy(BufObjects[i]);
                BufObjects.RemoveAt(i);

                for (int j = 0; j < TimeBuf.Count; j++) {
                    BufObjects[j].GetComponent<RectTransform>().anchoredPosition = new Vector3(0, ((StaticInfo.Type_Campany == 1) && (StaticInfo.Current_Level == 1) ? -214 : -100) - 33 * j, 0);
                }
                break;
            }
        }
	}
}
