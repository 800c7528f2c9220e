/*
 * Serializable record of a paper's number, name, RoadSideTypeData sale entries and scene object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class NewspaperTypeData
{
		public int PaperNumber { get; set; }
		public string PaperName { get; set; }
		public List<RoadSideTypeData> PaperOnSales { get; set; }

		public GameObject paperObject;
}
