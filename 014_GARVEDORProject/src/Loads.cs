/*
 * Models the load inputs: a Loads object holds safety factors, service class, duration and two
 * LoadsData sets, one for permanent and one for variable loads, and each LoadsData holds one force
 * record per connector kind. Every class has a default constructor setting starting values and a
 * copy constructor, and each copy constructor calls the next one down, so a copied Loads shares no
 * nested object with its source.
 */
namespace GARVEDOR.Project
{
	/// <summary>
	/// ふっか
	/// </summary>
	public class Loads
	{
		/// <summary>
		/// ぶぶんあんぜんりつ
		/// </summary>
		public PartialSafetyFactors partialSafetyFactors { set; get; }
		public GammaFactors gammaFactors { set; get; }
		/// <summary>
		/// Defaults to 1 in the parameterless constructor; no range is enforced here.
		/// </summary>
		public int serviceClass { set; get; }
		/// <summary>
		/// ふっかじょうきょう
		/// </summary>
		public LoadDuration duration{ set; get; }
		/// <summary>
		/// Both constructors fill records for all three connector kinds, regardless of the
		/// PlatesType held in Base.
		/// </summary>
		public LoadsData permanentLoads { set; get; }
		public LoadsData variableLoads { set; get; }

		/// <summary>
		/// プレーンスカスカ
		/// </summary>
		public Loads()
		{
			partialSafetyFactors = new PartialSafetyFactors();
			gammaFactors = new GammaFactors();
			serviceClass = 1;
			// duration starts at MEDIUM_TERM, which Json.NET stores in files as its number 2.
			duration = LoadDuration.MEDIUM_TERM;
			permanentLoads = new LoadsData();
			variableLoads = new LoadsData();
		}

		/// <summary>
		/// コピー設定
		/// </summary>
		public Loads( Loads sourceLoads )
		{
			partialSafetyFactors = new PartialSafetyFactors( sourceLoads.partialSafetyFactors );
			gammaFactors = new GammaFactors( sourceLoads.gammaFactors );
			serviceClass = sourceLoads.serviceClass;
			duration = sourceLoads.duration;
			permanentLoads = new LoadsData( sourceLoads.permanentLoads );
			variableLoads = new LoadsData( sourceLoads.variableLoads );
		}
	
	}// End of class Loads

	/// <summary>
	/// ぜんぶのふっかをまとめて
	/// </summary>
	public class LoadsData
	{
		/// <summary>
		/// Public fields rather than properties; Json.NET still serializes public fields, so these
		/// are saved and loaded with the rest.
		/// </summary>
		public JoistHangerLoads joistHangerLoads;
		public AngleBracketsLoads angleBracketsLoads;
		public PostBaseLoads postBaseLoads;

		/// <summary>
		/// プレーン
		/// </summary>
		public LoadsData()
		{
			joistHangerLoads = new JoistHangerLoads();
			angleBracketsLoads = new AngleBracketsLoads();
			postBaseLoads = new PostBaseLoads();
		}

		/// <summary>
		/// コピー
		/// </summary>
		public LoadsData( LoadsData sourceLoads )
		{
			joistHangerLoads = new JoistHangerLoads( sourceLoads.joistHangerLoads );
			angleBracketsLoads = new AngleBracketsLoads( sourceLoads.angleBracketsLoads );
			postBaseLoads = new PostBaseLoads( sourceLoads.postBaseLoads );
		}
	
	}// End of class LoadsData

	/// <summary>
	/// ジョイストハンガー
	/// </summary>
	public class JoistHangerLoads
	{
		/// <summary>
		/// Vup and Vdown both start at 0.0 and are copied as a pair.
		/// </summary>
		public double Vup { set; get; }
		public double Vdown { set; get; }

		/// <summary>
		/// すっからかん
		/// </summary>
		public JoistHangerLoads()
		{
			Vup = 0.0;
			Vdown = 0.0;
		}

		/// <summary>
		/// copy
		/// </summary>
		public JoistHangerLoads( JoistHangerLoads sourceLoads )
		{
			Vup = sourceLoads.Vup;
			Vdown = sourceLoads.Vdown;
		}
	}// End of class JoistHangerLoads

	/// <summary>
	/// 注意：アングルブラケットの場合は，ここでの添字は図の添字と合わせてあるため，一部添字が欠けることがある
	/// </summary>
	public class AngleBracketsLoads
	{
		public double F1 { set; get; }
		public double F2 { set; get; }
		public double F3 { set; get; }
		public double F4 { set; get; }
		public double F5 { set; get; }

		/// <summary>
		/// plain
		/// </summary>
		public AngleBracketsLoads()
		{
			// F1 alone starts non-zero, at 100000, while F2 to F5 start at 0.0.
			F1 = 100e3;
			F2 = 0.0;
			F3 = 0.0;
			F4 = 0.0;
			F5 = 0.0;
		}

		/// <summary>
		/// copy
		/// </summary>
		public AngleBracketsLoads( AngleBracketsLoads sourceLoads )
		{
			F1 = sourceLoads.F1;
			F2 = sourceLoads.F2;
			F3 = sourceLoads.F3;
			F4 = sourceLoads.F4;
			F5 = sourceLoads.F5;
		}
	
	}// End of class AngleBracketsLoads

	public class PostBaseLoads
	{
		public double F1 { set; get; }
		public double F2 { set; get; }
		public double H1 { set; get; }
		public double H2 { set; get; }

		/// <summary>
		/// プレーン
		/// </summary>
		public PostBaseLoads()
		{
			// All four values start at 0.0, so an unedited post base record carries no load.
			F1 = 0.0;
			F2 = 0.0;
			H1 = 0.0;
			H2 = 0.0;
		}

		/// <summary>
		/// コピー
		/// </summary>
		public PostBaseLoads( PostBaseLoads sourceLoads )
		{
			F1 = sourceLoads.F1;
			F2 = sourceLoads.F2;
			H1 = sourceLoads.H1;
			H2 = sourceLoads.H2;
		}

	}// End of class PostBaseLoads

	/// <summary>
	/// ぶぶん
	/// </summary>
	public class PartialSafetyFactors
	{
		public double yg { set; get; }
		public double yq { set; get; }

		/// <summary>
		/// すかすか
		/// </summary>
		public PartialSafetyFactors()
		{
			// yg starts at 1.35 and yq at 1.5; the copy constructor keeps whatever values the
			// source holds.
			yg = 1.35;
			yq = 1.5;
		}

		/// <summary>
		/// こぴー
		/// </summary>
		public PartialSafetyFactors( PartialSafetyFactors sourcePSF )
		{
			yg = sourcePSF.yg;
			yq = sourcePSF.yq;
		}
	
	}// End of class PartialSafetyFactors

	public class GammaFactors
	{
		/// <summary>
		/// 主架構１のガンマ
		/// </summary>
		public double GammaMc1 { set; get; }
		/// <summary>
		/// 主架構２のガンマ
		/// </summary>
		public double GammaMc2 { set; get; }
		/// <summary>
		/// Within these classes the flag is only defaulted to false and carried through copies and
		/// files along with the two gamma values.
		/// </summary>
		public bool userChanged { set; get; }

		/// <summary>
		/// すかすか
		/// </summary>
		public GammaFactors()
		{
			// Both gamma values start equal, at 1.3.
			GammaMc1 = 1.3;
			GammaMc2 = 1.3;
			userChanged = false;
		}

		/// <summary>
		/// こぴー
		/// </summary>
		public GammaFactors( GammaFactors sourcePSF )
		{
			GammaMc1 = sourcePSF.GammaMc1;
			GammaMc2 = sourcePSF.GammaMc2;
			userChanged = sourcePSF.userChanged;
		}
	}// End of class GammaFactors

}
