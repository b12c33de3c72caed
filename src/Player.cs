/*
 * Player record of identity, login token, currencies and props keyed by long ID; as a struct,
 * copies duplicate fields but share the props dictionary.
 */
using System.Collections.Generic;

struct Player
{
	public string nickName;

	public long userID;

	public int accountID;

	public string token;

	public string imgURL;

	public int authentication;

	public int gold;

	public int energy;

	public int crystal;

	public Dictionary<long, S2CSprotoType.prop> props;

	public int integral;

	public string alipayUserId;

	public long LineTime;
}
