/*
 * Caches the RectTransforms of four Canvas buttons by index and reports whether an input position
 * falls outside a given button's rectangle. A result of true means the point is outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanvasArea : MonoBehaviour {
    /// <summary>
    /// Index order comes from Start: 0 left, 1 right, 2 fire, 3 zoom.
    /// </summary>
    List<RectTransform> Button = new List<RectTransform>();
    List<RectTransform> ButtonAc = new List<RectTransform>();
	void Start () {
        Button.Add(GameObject.Find("Canvas").transform.FindChild("Button_MoveLeft").GetComponent<RectTransform>());
        Button.Add(GameObject.Find("Canvas").transform.FindChild("Button_MoveRight").GetComponent<RectTransform>());
        Button.Add(GameObject.Find("Canvas").transform.FindChild("Button_Fire").GetComponent<RectTransform>());
        Button.Add(GameObject.Find("Canvas").transform.FindChild("Button_Zoom").GetComponent<RectTransform>());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//특정버튼의 영역 제한 받음
    public bool AreaScan(int number , Vector2 InputPos)
    {
        // Treats anchoredPosition as the rectangle's centre and sizeDelta as its full size, and
        // compares InputPos against them directly.
        Vector2 Pos = Button[number].anchoredPosition;
        Vector2 Size = Button[number].sizeDelta;
        // Comparisons are strict, so a point exactly on an edge counts as outside. An inactive
        // button also yields true.
        if ((InputPos.x > Pos.x - Size.x / 2f && InputPos.x < Pos.x + Size.x / 2f) && (InputPos.y > Pos.y - Size.y / 2f && InputPos.y < Pos.y + Size.y / 2f)
            && Button[number].gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Performs the same bounds test on an explicit centre and size, without the list or the active
    /// check.
    /// </summary>
    bool Area(Vector2 Pos , Vector2 Size , Vector2 InputPos)
    {
        if ((InputPos.x > Pos.x - Size.x / 2f && InputPos.x < Pos.x + Size.x / 2f) && (InputPos.y > Pos.y - Size.y / 2f && InputPos.y < Pos.y + Size.y / 2f))
        {
            return false;
        }
        return true;
    }
}
