/*
 * Describes a material by ID, name, rhok, rhoa, rdf and library. The first two constructors differ
 * only in whether rhok is set, leaving the rest at 0.0; a double third argument selects the rhok
 * one, a string the library one. The copy constructor duplicates every value.
 */
namespace GARVEDOR.Project
{
	/// <summary>
	/// ざいりょーのせってー
	/// </summary>
	public class Material
	{
		/// <summary>
		/// プログラム上での管理番号
		/// </summary>
		public int ID { set; get; }
		/// <summary>
		/// ザイリョーの名前
		/// </summary>
		public string name { set; get; }
		public double rhok { set; get; }
		public double rhoa { set; get; }
		public double rdf { set; get; }
		public string library { set; get; }

		/// <summary>
		/// いんすとらくたーそのいち
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="n">name</param>
		public Material( int id, string n, string lib = "" )
		{
			ID = id;
			name = n;
			rhok = 0.0;
			rhoa = 0.0;
			rdf = 0.0;
			library = lib;
		}
		/// <summary>
		/// いんすとらくたーそのに
		/// </summary>
		public Material( int id, string n, double rhok, string lib = "" )
		{
			ID = id;
			name = n;
			// this. is needed because the parameter rhok hides the property of the same name.
			this.rhok = rhok;
			rhoa = 0.0;
			rdf = 0.0;
			library = lib;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public Material( Material sourceMaterial )
		{
			ID = sourceMaterial.ID;
			name = sourceMaterial.name;
			rhok = sourceMaterial.rhok;
			rhoa = sourceMaterial.rhoa;
			rdf = sourceMaterial.rdf;
			library = sourceMaterial.library;
		}

	}// End of class Material

}
