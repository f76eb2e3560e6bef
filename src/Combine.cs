/*
 * Keeps a list of Item objects that callers fill, read back, prune by a list of defective items,
 * or destroy one at a time from the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class Combine {

    List<Item> items = new List<Item>();

    public Combine() {
        items.Clear();
    }
    override public string ToString() {
        string res = string.Empty;

        foreach (Item x in items) {
            res = res + "[" + x.ToString() + "]";
        }

        // With no items, the text falls back to object's ToString, which gives the type name.
        if (res == string.Empty) {
            res = base.ToString();
        }
        return res;
    }
    public void AddItems(List<Item> pItems) {
        items.AddRange(pItems);
    }

    public List<Item> GetItems() {
        // Returns the live list, not a copy, so caller edits change this Combine directly.
        return items;
    }

    public void DeleteDefectItems(List<Item> defectItemsList) {
        Item defectItem;
        foreach (Item x in defectItemsList) {

            defectItem = x;
            // Each entry in defectItemsList removes only the first matching item, so a duplicate
            // in items needs a duplicate in the defect list.
            if (items.Contains(defectItem)) {
                int indexDelete = items.FindIndex(objItem => objItem == defectItem);
                items.RemoveAt(indexDelete);

            }
        }
    }

    public void Destroy() {
        // Works from the end, so each RemoveAt takes off the last slot and nothing shifts.
        while (items.Count > 0) {
            items[items.Count - 1].Destroy();
            items.RemoveAt(items.Count - 1);
        }
    }

}
