/*
 * Gathers every input of a connector check into one Base object that can be duplicated, saved as
 * JSON and loaded back. The copy constructor and Load both rebuild each nested object through its
 * own copy constructor, so the result shares no Loads, ProjectNote or Member instance with its
 * source. Load reads into a temporary Base and then copies its values across.
 */
namespace GARVEDOR.Project
{
	public enum CalculationType
	{
		VERIFICATION = 0,
	}

	/// <summary>
	/// 取り付ける部品の種類
	/// </summary>
	public enum PlatesType
	{
		/// <summary>
		/// No explicit values are given, so members number 0, 1, 2 in order; Json.NET writes enums
		/// as these numbers by default, so reordering them changes how saved files read back.
		/// </summary>
		JOIST_HANGER,
		ANGLE_BRACKETS,
		POST_BASE,
	}

	public enum ConnectionType
	{
		/// <summary>
		/// 木+木
		/// </summary>
		WOOD_TO_WOOD,
		/// <summary>
		/// 木+コンクリート
		/// </summary>
		WOOD_TO_CONCRETE,
		/// <summary>
		/// 木+組積
		/// </summary>
		WOOD_TO_MASONRY,
		/// <summary>
		/// 木+地面
		/// </summary>
		WOOD_TO_GROUND,
	}

	/// <summary>
	/// Element_Type.type_ID of a post base (Validate's geometry rules; Pdf.cs: 1 U-shape, 2 rectangular,
	/// 3 height adjustable, 4 hidden plate, 5 circular)
	/// </summary>
	public enum PlateType_POST
	{
		helical = 1,
		reg = 2,
		rc = 3,
		ur = 4,
		wps = 5,
		welded = 6,
	}

	/// <summary>
	/// Loads.durationへの設定値
	/// </summary>
	public enum LoadDuration
	{
		/// <summary>
		/// 永久作用
		/// </summary>
		PERMANENT = 0,
		/// <summary>
		/// 長期
		/// </summary>
		LONG_TERM = 1,
		/// <summary>
		/// 中期
		/// </summary>
		MEDIUM_TERM = 2,
		/// <summary>
		/// 短期
		/// </summary>
		SHORT_TERM = 3,
		/// <summary>
		/// 瞬間
		/// </summary>
		INSTANTANEOUSE = 4,
	}

	/// <summary>
	/// データのやり取りをしやすいように集約させたデータ
	/// </summary>
	public class Base
	{
		/// <summary>
		/// 設定する部品
		/// </summary>
		public PlatesType platesType { set; get; }
		/// <summary>
		/// 採用規準類
		/// </summary>
		public string standard { set; get; }
		/// <summary>
		/// 荷重情報
		/// </summary>
		public Loads loads { set; get; }
		public CalculationType calculationType { set; get; }
		/// <summary>
		/// プロジェクトノート
		/// </summary>
		public ProjectNote projectNote { set; get; }
		/// <summary>
		/// 割裂確認
		/// </summary>
		public bool splittingCheck { set; get; }
		/// <summary>
		/// 主架構
		/// </summary>
		public Member mainMember { set; get; }
		public Member secondMember { set; get; }
		public ConnectionType connectionType { set; get; }
		public bool circular { set; get; }

		/// <summary>
		/// 初期化
		/// </summary>
		public Base()
		{
			platesType = PlatesType.ANGLE_BRACKETS;
			standard = "";
			loads = new Loads();
			calculationType = CalculationType.VERIFICATION;
			projectNote = new ProjectNote();
			splittingCheck = false;
			mainMember = new Member();
			secondMember = new Member();
			connectionType = ConnectionType.WOOD_TO_WOOD;
			circular = false;
		}

		/// <summary>
		/// コピー用コンストラクタ
		/// </summary>
		/// <param name="sourceBase">コピー元</param>
		public Base( Base sourceBase )
		{
			// Nested objects are copied through their own copy constructors, so editing the copy
			// never changes the source; a null sourceBase or null nested value throws.
			platesType = sourceBase.platesType;
			standard = sourceBase.standard;
			loads = new Loads( sourceBase.loads );
			calculationType = sourceBase.calculationType;
			projectNote = new ProjectNote( sourceBase.projectNote );
			splittingCheck = sourceBase.splittingCheck;
			mainMember = new Member( sourceBase.mainMember );
			secondMember = new Member( sourceBase.secondMember );
			connectionType = sourceBase.connectionType;
			circular = sourceBase.circular;
		}

		/// <summary>
		/// ファイル保存する
		/// </summary>
		public bool Save( string filename )
		{
			using ( System.IO.StreamWriter writer = new System.IO.StreamWriter( filename ) )
			{
				// Serializes all public properties and nested objects into one JSON text; an exception
				// from opening or writing the file reaches the caller, as only true is returned.
				writer.WriteLine( Newtonsoft.Json.JsonConvert.SerializeObject( this ) );
				writer.Close();
			}
			return true;
		}

		/// <summary>
		/// ファイル読み込みする
		/// </summary>
		public bool Load( string filename )
		{
			try
			{
				string strBase;
				using ( System.IO.StreamReader reader = new System.IO.StreamReader( filename ) )
				{
					strBase = reader.ReadToEnd();
				}

				// Json.NET builds a separate Base here with the parameterless constructor, so
				// properties missing from the file keep those defaults.
				Base loaded = Newtonsoft.Json.JsonConvert.DeserializeObject<Base>( strBase );
				// Properties are overwritten one by one, so if a nested value in the file is null,
				// a copy constructor throws after earlier properties were already replaced, and
				// false is returned with this object partly updated.
				platesType = loaded.platesType;
				standard = loaded.standard;
				loads = new Loads( loaded.loads );
				calculationType = loaded.calculationType;
				projectNote = new ProjectNote( loaded.projectNote );
				splittingCheck = loaded.splittingCheck;
				mainMember = new Member( loaded.mainMember );
				secondMember = new Member( loaded.secondMember );
				connectionType = loaded.connectionType;
				circular = loaded.circular;
				return true;
			}
			catch ( System.Exception e )
			{
				System.Console.WriteLine( e.Message );
				return false;
			}
		}

	}// End of class Base

}
