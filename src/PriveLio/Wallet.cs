/*
 * Keeps item counts in a WalletInstance dictionary keyed by id. The dictionary is filled from the
 * catalogue's start counts, then overwritten by saved counts, and written back to PlayerPrefs as
 * id:count pairs joined by "|". The static Wallet works on one current instance: it adds and
 * spends counts, logs each change through DWATTHelper and raises itemChangedCallback. Changes stay
 * in memory until Save is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PriveLio.Diagnostics;

namespace PriveLio
{
    [Serializable]
    public class InventoryItem
    {
        public string id;
        public int count;
    }

    [Serializable]
    public class ShopItem
    {
        public enum PriceType { Cash, Coin, Action }

        [Serializable]
        public class Reward
        {
            public string itemId;
            public int count;
        }

        public string id;
        public string name;
        // The store's product id; the item id when empty.
        public string priceID;
        public PriceType priceType;
        public bool consumable = true;
        public bool sellable = true;
        public Reward[] rewards;

        public bool IsSellable { get { return sellable; } }
        public bool IsCashPrice() { return priceType == PriceType.Cash; }
        public bool IsActionPrice() { return priceType == PriceType.Action; }
        public string GetPriceID() { return string.IsNullOrEmpty(priceID) ? id : priceID; }
    }

    // The local item ledger of one player: the catalogue's items with their start counts, then the saved counts.
    public class WalletInstance
    {
        const string SaveKey = "PriveLio.Wallet";
        readonly UncleBillContext context;
        internal readonly Dictionary<string, InventoryItem> items = new Dictionary<string, InventoryItem>();

        public bool loaded { get; private set; }

        public WalletInstance(UncleBillContext context)
        {
            this.context = context;
        }

        public void Load()
        {
            items.Clear();
            if (context != null && context.inventoryItems != null)
                foreach (InventoryItem item in context.inventoryItems)
                    items[item.id] = new InventoryItem { id = item.id, count = item.count };
            // For example, "coin:10|bomb:2" sets coin to 10 and bomb to 2, and adds either one if
            // the catalogue lacks it. An empty saved string gives one empty entry, which the colon
            // test skips.
            foreach (string entry in PlayerPrefs.GetString(SaveKey).Split('|'))
            {
                // LastIndexOf splits at the final colon, so "a:b:3" gives id "a:b" and count 3.
                // The test colon > 0 turns away an entry with an empty id.
                int colon = entry.LastIndexOf(':');
                int count;
                if (colon > 0 && int.TryParse(entry.Substring(colon + 1), out count))
                    Find(entry.Substring(0, colon), true).count = count;
            }
            loaded = true;
        }

        public void Save()
        {
            // Items at zero are written too. Without that, a spent item would fall back to its
            // catalogue start count on the next Load.
            PlayerPrefs.SetString(SaveKey, string.Join("|", items.Values.Select(i => i.id + ":" + i.count)));
            PlayerPrefs.Save();
        }

        internal InventoryItem Find(string id, bool create)
        {
            InventoryItem item;
            // With create false, a missing id returns null and nothing is added. With create true,
            // the new item starts at count 0.
            if (!items.TryGetValue(id, out item) && create)
                items[id] = item = new InventoryItem { id = id };
            return item;
        }
    }

    public static class Wallet
    {
        static WalletInstance wallet;

        // Raised on every change with the item and the amount gained (negative when used).
        public static event Action<InventoryItem, int> itemChangedCallback;

        // Set by UncleBillContext; a wallet without a catalogue is loaded on first use when none is set.
        public static WalletInstance current
        {
            get
            {
                if (wallet == null)
                {
                    // This fallback has no catalogue, so it holds only saved counts until a set
                    // replaces it.
                    wallet = new WalletInstance(null);
                    wallet.Load();
                }
                return wallet;
            }
            set { wallet = value; }
        }

        // The item, or null when this wallet has never held it.
        public static InventoryItem Get(string id)
        {
            return current.Find(id, false);
        }

        public static int GetItemCount(string id)
        {
            InventoryItem item = Get(id);
            return item == null ? 0 : item.count;
        }

        public static void Gain(string id, int count, string where = null)
        {
            // The assert only logs. The return below is what keeps a zero or negative count out.
            Debugger.Assert(count > 0, "Wallet.Gain count must be positive : " + id + " " + count);
            if (count <= 0)
                return;
            InventoryItem item = current.Find(id, true);
            item.count += count;
            DWATTHelper.logItemEarn(id, count, item.count, where);
            Changed(item, count);
        }

        public static void Gain(ShopItem item, string where)
        {
            // Each reward gets its own log entry and change event, and a reward with a count of
            // zero or less is skipped by the guard in Gain.
            foreach (ShopItem.Reward reward in item.rewards)
                Gain(reward.itemId, reward.count, where);
        }

        // Spends only what is there: false, and nothing spent, when the count is short.
        public static bool Use(string id, int count, Action<bool> callback = null)
        {
            InventoryItem item = Get(id);
            // For example, holding 3 and asking for 5 returns false and leaves 3. Asking for 5
            // while holding 5 leaves 0 and raises the event with -5.
            bool ok = count > 0 && item != null && item.count >= count;
            if (ok)
            {
                item.count -= count;
                DWATTHelper.logItemUse(id, count, item.count, "use");
                Changed(item, -count);
            }
            else
                Debugger.LogWarning("Wallet.Use not enough " + id + " : " + GetItemCount(id) + " < " + count);
            Platform.SafeCallback(callback, ok);
            return ok;
        }

        public static void Save()
        {
            current.Save();
        }

        // Drops every listener; called when the play board goes away.
        public static void Realease()
        {
            itemChangedCallback = null;
        }

        static void Changed(InventoryItem item, int delta)
        {
            // Copying to a local keeps the null test and the call on the same delegate.
            Action<InventoryItem, int> handlers = itemChangedCallback;
            if (handlers != null)
                handlers(item, delta);
        }
    }
}
