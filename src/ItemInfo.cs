/// <summary>
/// Plain data holders: ItemInfo pairs an item id and sub-id with a count, and ItemUsingInfo wraps
/// one together with a cooldown, an end time and a seat id.
/// </summary>
public class ItemInfo
{
	public int ItemID;
	public int ItemSubID;
	public long ItemCount;

	public ItemInfo(int item_id, int item_sub_id, long item_count)
	{
		ItemID = item_id;
		ItemSubID = item_sub_id;
		ItemCount = item_count;
	}
}

public class ItemUsingInfo
{
	public ItemInfo itemInfo;
	public int cooldown;
	public ulong endTime;
	//서버에서보내준 아이템 사용한 Seat (내쪽에선사용하지 않는다)
	public int seatId;
	
	public ItemUsingInfo(int item_id, int item_sub_id, long item_count, int cd, ulong end_time, int seat_id)
	{
		itemInfo = new ItemInfo(item_id, item_sub_id, item_count);

		cooldown = cd;
		endTime = end_time;
		seatId = seat_id;
	}
}
