/*
 * Defines an ImportBase subclass that passes "Kalkulationsvorgaben" to the base constructor and
 * overrides PrepareDataSet and Commit with empty bodies.
 */
using Import.Base;

namespace Import.Module
{
	public class KalkulationsvorgabenImporter : ImportBase
	{
		#region Konstruktor

		public KalkulationsvorgabenImporter()
			: base("Kalkulationsvorgaben")
		{

		}

		#endregion

		#region Public

		protected override void PrepareDataSet()
		{

		}

		public override void Commit()
		{

		}
		#endregion
	}
}
