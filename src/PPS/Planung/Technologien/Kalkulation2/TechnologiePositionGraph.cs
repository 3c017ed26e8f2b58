using System;
using System.Collections;

using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Summary description for TechnologiePositionGraph.
	/// </summary>
	public class TechnologiePositionGraph
	{
		/// <summary>
		/// Node per added position, in insertion order; each node's nextNodes hold indices into
		/// this list, so entries must never be removed or reordered.
		/// </summary>
		private ArrayList AdjazenzArray;

		public TechnologiePositionGraph()
		{
			AdjazenzArray = new ArrayList();
		}

		public void AddTechnologiePosition(decimal MengeAGSoll, TechnologiePosition pos)
		{
			if (pos == null) return;
			
			// The quantity is truncated to uint, so 12.7 becomes 12; the first node (index 0) gets
			// no predecessor and is the root of the duration walk.
			int newNodeIndex = AdjazenzArray.Add(new TechnologiePositionGraph.Node(pos,(uint)MengeAGSoll));
			if (newNodeIndex>0)
			{
				// falls keine Bedingungen angegeben sind, muss das neue Node auf jeden Fall der Nachfolger des bisher letzten Nodes sein
				if (pos.BedingungCollection == null || pos.BedingungCollection.Count == 0)
				{
					// Count-2 is the node added just before this one, because the new node is
					// already at Count-1.
					TechnologiePositionGraph.Node prevNode = (TechnologiePositionGraph.Node)AdjazenzArray[AdjazenzArray.Count-2];
					prevNode.AddAdjazentNode(newNodeIndex, 100);
					return;
				}

				int nodeIndex;
				TechnologiePositionGraph.Node node;
				float bedwert;
				foreach (BedingungPosition bedingung in pos.BedingungCollection)
				{
					nodeIndex = GetNode(AdjazenzArray, bedingung.PositionID);

					// Only earlier nodes may be predecessors, which keeps every edge pointing
					// forward and the graph free of cycles; unknown IDs are ignored.
					if (nodeIndex<0 || nodeIndex>=newNodeIndex) continue; // diese Bedingung kann nicht verwendet werden...

					node = (TechnologiePositionGraph.Node)AdjazenzArray[nodeIndex];
					
					// Any type other than percent-done or simultaneous means the successor waits
					// for 100 %, i.e. full completion.
					bedwert = 100;
					if (bedingung.BedTyp == BedingungsTyp.ProzentFertig)
					{
						bedwert = (float)bedingung.BedWertProzent;
					}
					else if (bedingung.BedTyp == BedingungsTyp.Gleichzeitig)
					{
						bedwert = 0;
					}

					node.AddAdjazentNode(newNodeIndex, bedwert);
				}
			}
		}

		/// <summary>
		/// berechnet die Durchlaufzeit für die aktuelle Kalkulation und des bishin hinzugefügten Technolgieavertäge
		/// </summary>
		public uint CalcDurationInSeconds()
		{
			if (this.AdjazenzArray.Count>0)
			{
				// The walk starts only at the first node; positions reachable from no edge are not
				// counted.
				TechnologiePositionGraph.Node firstNode = (TechnologiePositionGraph.Node)this.AdjazenzArray[0];
				return CalcDurationInSeconds(firstNode, 0, 0);
			}
			return 0;
		}

		/// <summary>
		/// berechnet die Durchlaufzeit für die aktuelle Kalkulation und des bishin hinzugefügten Technolgieavertäge
		/// </summary>
		private uint CalcDurationInSeconds(TechnologiePositionGraph.Node node, uint start_in_seconds, uint prev_duration_in_seconds)
		{
			if (node == null) return 0;

			uint duration;
			if (node.techPos.CanFremdleistung)
			{
				duration = CalcForeignDuration(node.techPos);
			}
			else
			{
				duration = CalcDuration(node.MengeAGSoll, node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
			}

			// A successor may not finish before the remaining time of its predecessor; if it
			// would, it ends that remainder plus the duration of one piece (setup time excluded).
			if (duration <= prev_duration_in_seconds)
			{
				Zeitobjekt zo = node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt;
				duration = prev_duration_in_seconds + (zo != null ? CalcDuration(1, null, zo.TSMasch, zo.TSLohn, zo.Wartezeit, zo.Transportzeit) : 0);
			}

			node.Start = start_in_seconds;
			node.Ende = start_in_seconds + duration;
			uint max_last_end_in_seconds = duration; 

			foreach (NextNode nextNode in node.nextNodes)
			{
				uint bedduration = 0; // vorher schon unbedingt abgeschlossen
				if (nextNode.bedwert != 0)
				{
					// Example: 50 pieces at 30 % gives floor(15.0) = 15 pieces that must be done
					// before the successor starts.
					long BedMenge = (long)System.Math.Floor((double)((float)node.MengeAGSoll * nextNode.bedwert / 100));
					if (BedMenge > 0)
					{
						bedduration = CalcDuration((uint)BedMenge, node.techPos.Arbeitsgang.Eigenleistung.Zeitobjekt);
						if (bedduration > duration) bedduration = duration;
					}
					else
					{
						// If the percentage covers less than one piece, the successor waits for
						// the whole predecessor.
						bedduration = duration;
					}
				} 

				uint bedstart = start_in_seconds + bedduration;

				// muss die bedWert-Eigenschaft &gt; 0 sind, dann werden die Restzeit (nach Abschluss des nächsten Node) 
				// ebenfalls berücksichtigt (erneut berücksichtigt, weil sie bei der Berechnung für den nächsten Node, auf dem Weg zum letzten Node,
				// mit berücksichtigt worden sind), falls bedwert = 0 (d.h. der nextNode beginnt gleichzeitig mit dem start_in_seconds des aktuellen Nodes)
				// dann muss duration nicht berücksichtigt werden, da diese Zeitspanne nie früher endet als der node
				uint nextNodeEnd = CalcDurationInSeconds((TechnologiePositionGraph.Node)this.AdjazenzArray[nextNode.index], bedstart, nextNode.bedwert != 0 ? (duration-bedduration) : 0);
				// The child result is relative to bedstart, so bedduration is added to make it
				// relative to this node's start.
				if (nextNodeEnd+bedduration > max_last_end_in_seconds)
				{
					max_last_end_in_seconds = nextNodeEnd+bedduration;
				}
			}

			return max_last_end_in_seconds;
		}

		/// <summary>
		/// Per-piece time is machine time, or labour time only when machine time is missing, plus
		/// waiting and transport; setup TA is added once, not per piece. Example: 10 pieces at 30 s
		/// with 60 s TA gives 360. The result is cut to whole units of Einheit 11.
		/// </summary>
		private static uint CalcDuration(uint Menge, WertEinheit TA, WertEinheit TSMasch, WertEinheit TSLohn, WertEinheit Wartezeit, WertEinheit Transportzeit)
		{
			WertEinheit duration = new WertEinheit(0.0M, Einheiten.GetEinheitByID(11));
			if (TSMasch    != null) duration += TSMasch;
			else if (TSLohn   != null) duration += TSLohn;
			if (Wartezeit  != null) duration += Wartezeit;
			if (Transportzeit != null) duration += Transportzeit;				

			WertEinheit result = Menge * duration;
			if (TA != null) result += TA;

			result.ConvertTo(Einheiten.GetEinheitByID(11));
			return (uint)result.Wert;
		}

		private static uint CalcDuration(uint Menge, Zeitobjekt zo)
		{
			if (zo == null) return 0;

			return CalcDuration(Menge, zo.TA, zo.TSMasch, zo.TSLohn, zo.Wartezeit, zo.Transportzeit);
		}

		/// <summary>
		/// External work always counts as zero duration here.
		/// </summary>
		private static uint CalcForeignDuration(TechnologiePosition pos)
		{
			return 0;
		}

		struct NextNode
		{
			public int index;
			public float bedwert;
			public NextNode(int index, float bedwert)
			{
				this.index = index;
				this.bedwert = bedwert;
			}
		}

		class Node
		{
			public readonly uint MengeAGSoll;
			public uint Start;
			public uint Ende;
			public readonly TechnologiePosition techPos;
			public ArrayList nextNodes;

			public Node(TechnologiePosition pos, uint MengeAGSoll)
			{
				this.MengeAGSoll = MengeAGSoll;
				this.Start = 0;
				this.Ende = 0;
				this.techPos = pos;
				this.nextNodes = new ArrayList();
			}

			public Node(uint start, uint ende, TechnologiePosition pos, uint MengeAGSoll)
			{
				this.MengeAGSoll = MengeAGSoll;
				this.Start = start;
				this.Ende = ende;
				this.techPos = pos;
				this.nextNodes = new ArrayList();
			}

			public int AddAdjazentNode(int index, float bedwert)
			{
				return nextNodes.Add(new NextNode(index, bedwert));
			}
		}

		/// <summary>
		/// Linear search by position ID; returns -1 when absent, first match on duplicates.
		/// </summary>
		private static int GetNode(ArrayList AdjazenzArray, int TechnologiePositionID)
		{
			for (int i=0; i<AdjazenzArray.Count; i++)
			{
				Node node = (Node)AdjazenzArray[i];
				if (node.techPos.ID == TechnologiePositionID) return i;
			}
			return -1;
		}
	}
}
