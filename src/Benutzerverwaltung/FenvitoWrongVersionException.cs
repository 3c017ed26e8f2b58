/*
 * An application exception type that adds no members of its own.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	public class FenvitoWrongVersionException : ApplicationException
	{
	}
}
