/*
 * Sorts silo entries by the integer in each entry's count label, largest first. Counts 7 and 3
 * return -1, so 7 comes first. Each label must hold an integer, or int.Parse throws.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UISiloItemComparer : IComparer<Transform>
{
    public int Compare(Transform child1, Transform child2)
    {
		UILabel count1 = GOM.FindChild (child1.gameObject, "ui_barn_main_item_count_label").GetComponent<UILabel> ();
		UILabel count2 = GOM.FindChild (child2.gameObject, "ui_barn_main_item_count_label").GetComponent<UILabel> ();

		int countInt1 = int.Parse (count1.text);
		int countInt2 = int.Parse (count2.text);

		if (countInt1 == countInt2) return 0;
		if (countInt1 > countInt2) return -1;

		return 1;
    }
}
