/*
 * Holds a member's width, height and Material; the default constructor gives a 200 by 200 member,
 * and the copy constructor gives the new member its own Material copy.
 */
namespace GARVEDOR.Project
{
	/// <summary>
	/// ぶざいにかんするもろもろ
	/// </summary>
	public class Member
	{
		public double width { set; get; }
		public double height { set; get; }
		public Material material { set; get; }

		/// <summary>
		/// プレーンなすかすかコンストラクタ
		/// </summary>
		public Member()
		{
			width = 200.0;
			height = 200.0;
			material = new Material( -1, "", 0.0 );
		}

		/// <summary>
		/// もとにすんだぶざいをつかうコンストラクタ
		/// </summary>
		public Member( Member sourceMember )
		{
			width = sourceMember.width;
			height = sourceMember.height;
			material = new Material( sourceMember.material );
		}
	}// End of class Member

}
