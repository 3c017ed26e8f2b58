// Scaffold: the classes of 005_Betriebskalender that joined code names, until that part joins (issue 7).
using System;

namespace Betriebskalender.Betriebskalender
{
	public class Betriebskalendar
	{
	}
}
