/// <summary>
/// Seats of the booking grid: rows are named by letter (row 0 is "A") and every seat is known by
/// its row and number.
/// </summary>
public class TicketsManager
{
	private static TicketsManager instance = null;

	public static TicketsManager Instance {
		get {
			if (instance == null) {
				instance = new TicketsManager();
			}
			return instance;
		}
	}

	public class Seat
	{
		public string rowName;
		public int seatNumber;
	}

	public string GetValidRowName (int row)
	{
		return ((char)('A' + row)).ToString ();
	}

	public Seat GetObject (int seat, int row)
	{
		Seat data = new Seat ();
		data.rowName = GetValidRowName (row);
		data.seatNumber = seat + 1;
		return data;
	}
}
