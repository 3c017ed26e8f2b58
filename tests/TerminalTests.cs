using System;
using System.Reflection;
using System.Windows.Forms;
using Terminal;
using Xunit;

namespace Fenvito.Tests
{
	public class TerminalTests
	{
		private static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void StartmenüSperrtPlanungOhneLizenzen()
		{
			Assert.NotNull(Datenbank.User);
			using (TerminalOptionenForm f = new TerminalOptionenForm(true))
			{
				Assert.True(f.Hauptmenüaufruf);
				Assert.False(Feld<Button>(f, "buManLeit").Enabled);
				Assert.False(Feld<Button>(f, "buAutLeit").Enabled);
				Assert.True(Feld<Button>(f, "buBDE").Enabled);
			}
		}
	}
}
