/*
 * Plain serializable data holders for orders: a table of order entries, each entry's wanted item
 * ids and counts, gold and XP rewards, buyer and state flags, and a level paired with a table
 * maximum count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OrderTableData
{
    public List<OrderTableType> tableTypes { get; set; }
}

[Serializable]
public class OrderTableType
{
    public bool itemState { get; set; }
    public int itemNumber { get; set; }
    public List<string> itemId { get; set; }
    public List<int> itemNeedCount { get; set; }
    public int itemCoastGold { get; set; }
    public int itemAddXp { get; set; }
    public string itemWhoBuys { get; set; }
    public Sprite itemWhoBuySprite { get; set; }

    public bool removed { get; set; }
    public bool canBuy { get; set; }
    public bool checkSell { get; set; }
    public bool isDone { get; set; }
    public int itemsCountGen { get; set; }
    public long timeEnd { get; set; }
    public bool isGolden { get; set; }

    public string UID;
}

[Serializable]
public class OrdersTableTypeData
{
    public int level { get; set; }
    public int tableMaxCount { get; set; }
}
