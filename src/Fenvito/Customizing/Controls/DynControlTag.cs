namespace Fenvito.Customizing.Controls
{
	/// <summary>
	/// Eine Instanz der Klasse DynControlTag gibt die Kombination aus SynapseID und Ziel-Control wieder.
	/// Dabei wird die ID der Synapse als auch das Ziel-Control innerhalb eines Steuerelements aufbewahrt.
	/// </summary>
	public class DynControlTag
	{
		/// <summary>
		/// Carries the synapse binding of one dynamic control and is stored in that control's Tag
		/// property, where the column select dialog casts it back.
		/// </summary>
		private int dynSynapseID;
		public int DynSynapseID 
		{
			get { return dynSynapseID; }
			set { dynSynapseID = value; }
		}

		/// <summary>
		/// Empty rather than null, because the select dialog compares this value with an empty
		/// string to decide whether the own-table entry starts selected.
		/// </summary>
		private string dynContentDestination = "";
		public string DynContentDestination
		{
			get { return dynContentDestination; }
			set { dynContentDestination = value; }
		}

		private string dynContentSource = "";
		public string DynContentSource
		{
			get { return dynContentSource; }
			set { dynContentSource = value; }
		}

		private bool synapseEnabled;
		public bool SynapseEnabled
		{
			get { return synapseEnabled; }
			set { synapseEnabled = value; }
		}

		/// <summary>
		/// Each constructor chains to the shorter one, so id and destination are always set before
		/// source and the enabled flag.
		/// </summary>
		public DynControlTag(int id, string destination, string source, bool enabled) : this(id, destination, source)
		{
			synapseEnabled = enabled;
		}

		public DynControlTag(int id, string destination, string source) : this(id, destination)
		{
			DynContentSource = source;
		}

		public DynControlTag(int id, string destination)
		{
			DynSynapseID = id;
			DynContentDestination = destination;
		}

		public DynControlTag(int id)
		{
			DynSynapseID = id;
		}
		public DynControlTag()
		{
		}
	}
}
