/*
 * Scene-wide registry of shape prefabs: Awake stores the instance and GetInstantce returns it. In
 * the unpaid list, character id 0 stands for no shape and maps to noneIcon, so random picks from
 * that list start at index 1. Paid ids index specialShapesPaid directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shapes : MonoBehaviour
{
    public List<GameObject> specialShapes;
	public List<GameObject> specialShapesPaid;
	public GameObject noneIcon;

    private static Shapes instance;

    public static Shapes GetInstantce()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }
    public GameObject GetRandomSpecialShape()
    {
		// Half the picks come from each list; the integer Random.Range never returns its upper
		// bound.
		if(Random.value < 0.5f)
			return specialShapes[Random.Range(1, specialShapes.Count)];
		return specialShapesPaid[Random.Range(0, specialShapesPaid.Count)];
    }

	public GameObject GetCurrentShape()
	{
		int charId = GameData.GetInstance().GetCurrentCharacterID();
		bool paid = GameData.GetInstance().IsPaidCharacter();
		if(charId == 0 && !paid)
			return noneIcon;
		if(paid)
			return specialShapesPaid[charId];
		return specialShapes[charId];
	}

	public Sprite GetIconSpriteOfShape(int number, bool paid)
	{
		if(number == 0 && !paid)
			return noneIcon.GetComponentInChildren<SpriteRenderer>().sprite;
		if(paid)
			return specialShapesPaid[number].GetComponentInChildren<SpriteRenderer>().sprite;
		return specialShapes[number].GetComponentInChildren<SpriteRenderer>().sprite;
	}
}
