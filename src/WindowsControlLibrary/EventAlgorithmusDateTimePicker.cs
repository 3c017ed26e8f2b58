namespace WindowsControlLibrary
{
	/// <summary>When a date picker raises its change events (a fill-in way of Algorithmen, by number).</summary>
	public enum EventAlgorithmusDateTimePicker
	{
		/// <summary>The events come before the value changes.</summary>
		RisingEventsBeforeChange = 1
	}
}
