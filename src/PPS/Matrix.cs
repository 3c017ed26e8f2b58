using System;

namespace PPS
{
	/// <summary>
	/// Structure for a data matrix
	/// </summary>
	/// <typeparam name="DataType">Type of the data</typeparam>
	public class Matrix<DataType>
	{
		readonly int rows;
		readonly int columns;
		readonly DataType[] data;
		public Matrix(int rows, int columns)
		{
			this.rows=rows;
			this.columns=columns;
			data=new DataType[rows*columns];
		}
		public int Rows{get{return rows;}}
		public int Columns{get{return columns;}}
		public DataType this[int r, int c]
		{
			get
			{
				// Row-major layout: cell (r,c) sits at r*columns+c, so in a 3x4 matrix cell (1,2)
				// is element 6. Indices are not range-checked per dimension, so c past the row end
				// reads into the next row.
				return data[r*columns+c];
			}
			set
			{
				data[r*columns+c]=value;
			}
		}
	}

	/// <summary>
	/// Structure to create an adjacency matrix with edges of type WeightType and nodes of type NodeType
	/// </summary>
	public class AdjazenzMatrix<NodeType, WeightType> : Matrix<WeightType>
	{
		readonly NodeType[] node_data;
		/// <summary>
		/// Square grid: one weight cell for every ordered node pair.
		/// </summary>
		public AdjazenzMatrix(int nodes) : base(nodes,nodes)
		{
			node_data=new NodeType[nodes];
		}
		//Access to nodes
		public NodeType this[int node_index]
		{
			get
			{
				return node_data[node_index];
			}
			set
			{
				// Unset nodes read back as default values, but assigning null is refused.
				if(value==null)    
					throw new System.ArgumentNullException();
				node_data[node_index]=value;
			}
		}
            
		public int Nodes{
			get{
				return node_data.Length;
			}
		}
	}
}
