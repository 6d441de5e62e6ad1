using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the seat grid: either a row title or a seat.
/// </summary>
public class SeatPrefab : MonoBehaviour
{
	public Text label;

	public void AssignRowTitle (string title)
	{
		label.text = title;
	}

	public void AssignSeatData (TicketsManager.Seat seat)
	{
		label.text = seat.rowName + seat.seatNumber;
	}
}
