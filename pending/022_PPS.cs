// Classes of 022_PPS that joined parts name, until 022_PPS joins (issues 14-17).
using System;
using System.Collections;
using System.Windows.Forms;

using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
namespace PPS.Fertigungsaufträge
{




}

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
}


namespace PPS.Planung.Technologien
{









}






namespace PPS.Fertigungsaufträge
{



}


namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
}


namespace PPS.Planung.Kapazitätsplanung
{
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
}

namespace PPS.Planung.Technologien
{


}

namespace PPS.Ressourcen
{





}

namespace PPS.Ressourcen.Pool
{

}

namespace PPS.Ressourcen.RessLaufkarten
{
}

namespace PPS.Fertigungsaufträge.BDE
{
}

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	using PPS.Planung.Technologien;
}

namespace PPS.Planung.Technologien
{
}

// Capacity planning (issue 17) calls these members of the orders and technologies (issues 15, 16).
namespace PPS.Planung.Technologien
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using PPS.Enumerations;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections;
	using System.Data.Common;
	using System.Data;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using Benutzerverwaltung;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
}

namespace PPS.Fertigungsaufträge
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using CallaTia;
	using Fenvito.Customizing;
	using Fenvito.Data;
	using Fenvito.Globalization;
	using LagerModul;
	using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
	using PPS.Fertigungsaufträge.Enum;
	using PPS.Fertigungsaufträge.Lagerverwaltung;
	using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
	using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
	using PPS.Planung.Kapazitätsplanung.Einplanung;
	using PPS.Planung.Kapazitätsplanung;
	using PPS.Planung.Technologien.Kalkulation;
	using PPS.Planung.Technologien;
	using PPS.Planung;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using System.Windows.Forms;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.Logging;
	using WindowsControlLibrary;
}

namespace PPS.Fertigungsaufträge
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using FiBuModul;
	using GeschäftspartnerModul;
	using LagerModul;
	using PPS.Fertigungsaufträge.Enum;
	using PPS.Planung.Arbeitsgänge;
	using PPS.Planung.Technologien;
	using PPS.Ressourcen.Pool;
	using PPS.Ressourcen;
	using ProjektModul;
	using System.Collections;
	using System.Data;
	using System.Windows.Forms;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.SpecialControls;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using LagerModul;
	using PPS.Enumerations;
	using System.Text;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using ArtikelModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using GeschäftspartnerModul;
	using LieferantenModul;
	using PPS.Data;
	using PPS.Planung.Arbeitsgänge;
	using StücklistenModul;
	using System.Data;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using Fenvito.Globalization;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using Benutzerverwaltung;
	using Fenvito.Customizing;
	using Fenvito.Interfaces;
	using NPlot.Windows;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections;
	using System.Linq;
	using System.Text;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using System.Collections.Generic;
	using System.Collections;
	using System.Data.OleDb;
	using System;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.Logging;
}

namespace PPS.Planung.Technologien
{
}

namespace PPS.Fertigungsaufträge
{
}
namespace PPS.Planung.Technologien
{
}

namespace PPS.Planung.Technologien
{
}

namespace PPS.Fertigungsaufträge
{
}

namespace PPS.Planung.Technologien
{
}

namespace PPS.Planung.Technologien
{


}

namespace PPS.Fertigungsaufträge
{


}

namespace PPS.Planung.Technologien
{
}

namespace PPS.Fertigungsaufträge
{

}

// Named by the production orders (issue 15) until Planung joins.
namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
}

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
}

// --- generated pending declarations for the production orders (issue 15) ---
namespace PPS.Fertigungsaufträge
{
	using System.Collections;
	using Benutzerverwaltung;
	using PPS.Planung.Technologien;
	using ArtikelModul.Rabatte;
}

namespace PPS.Fertigungsaufträge
{
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using Fenvito.Globalization;
	using PPS.Planung.Arbeitsgänge;
	using PPS.Planung.Technologien;
}

namespace PPS.Fertigungsaufträge
{
	using System.Drawing;
	using System.Windows.Forms;
}

namespace PPS.Fertigungsaufträge
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Globalization;
}

namespace PPS.Fertigungsaufträge
{
	using System.Windows.Forms;
	using Fenvito.Globalization;
	using WindowsControlLibrary;
}

namespace PPS.Fertigungsaufträge
{
	using System.Windows.Forms;
	using System.Collections;
	using Fenvito.Globalization;
	using WindowsControlLibrary;
	using PPS.Fertigungsaufträge.Enum;
}

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.BaseControls.ListViewControl;
	using Fenvito.Globalization;
	using ArtikelModul;
	using LagerModul;
	using PPS.Fertigungsaufträge;
	using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
	using PPS.Planung.Technologien;
	using PPS.Fertigungsaufträge.Enum;
}

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	using System.Collections;
	using System.Windows.Forms;
	using BelegeModul;
	using Benutzerverwaltung;
	using Fenvito.Base;
	using Fenvito.Dal;
	using WindowsControlLibrary;
	using Fenvito.Data;
	using Fenvito.Globalization;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using ArtikelModul;
	using LagerModul;
	using WindowsControlLibrary;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using Fenvito.Globalization;
	using WindowsControlLibrary;
	using PPS.Fertigungsaufträge;
	using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
	using PPS.Fertigungsaufträge.Enum;
	using PPS.Planung.Technologien;
	using PPS.Fertigungsaufträge.Lagerverwaltung;
	using Benutzerverwaltung;
	using LagerModul;
	using CallaTia;
	using ArtikelModul;
	using ArtikelModul.Reststückverwaltung;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using PPS.Planung.Technologien;
	using WindowsControlLibrary;
	using Fenvito.Globalization;
	using System.Windows.Forms;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Windows.Forms;
	using Fenvito;
	using WindowsControlLibrary;
	using PPS.Fertigungsaufträge.Enum;
	using Fenvito.Globalization;
}

namespace PPS.Planung
{
	using System.Text;
	using System.Windows.Forms;
	using ArtikelModul;
	using Benutzerverwaltung;
	using PPS.Fertigungsaufträge;
	using PPS.Planung.Technologien;
	using PPS.Planung.Technologien.Kalkulation;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Logging;
	using PPS.Planung.Technologien.Kalkulation2;
	using System.Collections;
}

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
}

namespace PPS.Planung.Technologien
{
	using PPS.Enumerations;
	using PPS.Planung.Arbeitsgänge;
	using System.Collections;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using ArtikelModul;
	using System.Data;
	using Fenvito.Globalization;
	using WindowsControlLibrary.Data;
}

namespace PPS.Planung.Technologien
{
	using PPS.Enumerations;
	using PPS.Planung.Arbeitsgänge;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using ArtikelModul;
	using System.Data;
	using Fenvito.Globalization;
	using WindowsControlLibrary.Data;
}

namespace PPS.Planung.Technologien
{
	using System.Collections;
	using ArtikelModul;
	using ArtikelModul.Rabatte;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using Fenvito.Base;
	using WindowsControlLibrary.Data;
	using Fenvito.Dal;
}

namespace PPS.Planung.Technologien
{
	using System.Collections;
	using System.Collections.Generic;
	using Benutzerverwaltung;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.Logging;
	using Fenvito.Globalization;
}

namespace PPS.Planung.Technologien
{
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using WaWi;
	using WindowsControlLibrary;
}

namespace PPS.Planung.Technologien
{
	using System.Collections;
	using System.Windows.Forms;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using PPS;
	using Fenvito.Globalization;
}

namespace PPS.Planung.Technologien
{
	using System.Data;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using GeschäftspartnerModul;
	using Fenvito.Globalization;
	using ArtikelModul;
	using StücklistenModul;
	using LieferantenModul;
	using WindowsControlLibrary.Data;
	using PPS.Data;
	using PPS.Planung.Arbeitsgänge;
}

namespace PPS.Planung.Technologien
{
	using System.Linq;
	using System.Collections;
	using System.Text;
	using NPlot.Windows;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using PPS.Planung.Arbeitsgänge;
	using Fenvito.Customizing;
	using Fenvito.Interfaces;
}

namespace PPS.Planung.Technologien
{
	using System.Text;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using ArtikelModul;
	using PPS.Enumerations;
	using LagerModul;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
}

namespace PPS.Planung.Technologien
{
	using WindowsControlLibrary.Data;
	using System.Collections;
	using WindowsControlLibrary;
	using System.Data;
	using Benutzerverwaltung;
}

namespace PPS.Planung.Technologien
{
	using WindowsControlLibrary;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Windows.Forms;
	using WindowsControlLibrary.Data;
	using PPS.Planung.Arbeitsgänge;
	using Fenvito.Globalization;
}

namespace PPS.Planung.Technologien.Kalkulation
{

}

namespace PPS.Planung.Technologien.Kalkulation
{
	using System.Collections;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
}

namespace PPS.Planung.Technologien.Kalkulation
{
	using System.Collections;
	using Benutzerverwaltung;
	using PPS.Data;
	using WindowsControlLibrary.Data;
	using Fenvito.Globalization;
}

namespace PPS.Planung.Technologien.Kalkulation
{
	using System.Collections;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using NPlot.Windows;
	using Fenvito.Dal;
}





namespace PPS.Fertigungsaufträge.BDE
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.BDE
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	using System.Collections.Generic;
}

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	using System.Collections;
}


// --- named by the order windows (issue 15, s3d) until their owners join them ---
namespace PPS.Fertigungsaufträge
{
	using WindowsControlLibrary.SpecialControls;
}

namespace PPS.Planung.Technologien
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

}
