/*
 * Holds the name text, icon image and number text for a task entry.
 */
using UnityEngine.UI;

struct TaskList
{
	public Text name;

	public Image icon;

	public Text num;
}
