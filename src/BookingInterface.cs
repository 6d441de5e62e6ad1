/// <summary>
/// Lazy singleton of the seat-booking feature; GameState creates it with its other singletons.
/// </summary>
public class BookingInterface
{
	private static BookingInterface instance = null;

	private BookingInterface()
	{
	}

	public static BookingInterface GetInstance {
		get {
			if (instance == null) {
				instance = new BookingInterface();
			}
			return instance;
		}
	}
}
