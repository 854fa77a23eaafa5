/*
 * Defines the connection-specific project area data: an abstract base and one subclass each for
 * the SLS, MRC and RES programs. The base holds the calculation type, layout, predrill flag and up
 * to three members. Members live in a private three-slot array exposed as member1 to member3, and
 * the [JsonProperty] attribute makes Newtonsoft.Json include that private array as well. Each
 * class, including the layout, member and support classes, has a parameterless constructor that
 * sets defaults and a copy constructor that builds new part objects from a source. The copy
 * constructors cast the source to the subtype they expect.
 */
using Newtonsoft.Json;

namespace DORVADEX.Project
{
    /// <summary>
    /// Subclasses fill only the slots they use: SLS sets member1 and member2, MRC all three, and
    /// RES only member1. The other slots stay null.
    /// </summary>
    public abstract class ProjectArea
    {
        /// <summary>
        /// 計算区分（断面性能の設計or検証）
        /// </summary>
        public CalculationType calculationType;

        /// <summary>
        /// 接合部配置
        /// </summary>
        public ConnectionLayout layout;

        /// <summary>
        /// 部材
        /// </summary>
        [JsonProperty]
        private Member[] members = new Member[3];

        /// <summary>
        /// 事前削孔
        /// </summary>
        public bool predrill;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectArea()
        {
        }
        
        /// <summary>
        /// 施工部材1
        /// </summary>
        public Member member1
        {
            // Index 0 of the backing array; member2 and member3 use indexes 1 and 2. Assigning
            // stores into the existing array slot.
            get { return members[0]; }
            set { members[0] = value; }
        }

        /// <summary>
        /// 施工部材2
        /// </summary>
        public Member member2
        {
            get { return members[1]; }
            set { members[1] = value; }
        }

        /// <summary>
        /// 側面部材
        /// </summary>
        public Member member3
        {
            get { return members[2]; }
            set { members[2] = value; }
        }
    }


    /// <summary>
    /// プロジェクトエリアのデータ（木材スクリュウジョイント）
    /// </summary>
    public class ProjectAreaSLS : ProjectArea
    {
        /// <summary>
        /// ねじの配置
        /// </summary>
        public ScrewArrangement screwArrangement;

        /// <summary>
        /// 削孔深さ
        /// </summary>
        public double predrillingDepth;

        /// <summary>
        /// ロープ効果
        /// </summary>
        public bool ropeEffect;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectAreaSLS()
        {
            // The SLS area uses the plain ConnectionLayout, leaves member3 null and leaves
            // calculationType at its default DESIGN, the first enum member.
            this.layout = new ConnectionLayout();

            this.member1 = new MemberSLS();
            this.member2 = new MemberSLS();

            this.predrill = false;
            this.screwArrangement = ScrewArrangement.CROSSED_SCREW_PAIR;
            this.predrillingDepth = 1;
            this.ropeEffect = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ProjectAreaSLS(ProjectAreaSLS sourceData)
        {
            // Both source members must be MemberSLS, or MemberSLS's cast throws
            // InvalidCastException. A null member throws when its material is read.
            this.layout = new ConnectionLayout(sourceData.layout);

            this.member1 = new MemberSLS(sourceData.member1);
            this.member2 = new MemberSLS(sourceData.member2);

            this.predrill = sourceData.predrill;
            this.screwArrangement = sourceData.screwArrangement;
            this.predrillingDepth = sourceData.predrillingDepth;
            this.ropeEffect = sourceData.ropeEffect;
        }
    }


    /// <summary>
    /// ProjectAreaのデータ（木材集成用の一面せん断接合具）
    /// </summary>
    public class ProjectAreaMRC : ProjectArea
    {
        /// <summary>
        /// 接合部のタイプ
        /// </summary>
        public ConnectionType connectionType;

        /// <summary>
        /// 応用タイプ
        /// </summary>
        public ApplicationTypeMRC applicationType;

        /// <summary>
        /// 座金
        /// </summary>
        public bool washer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectAreaMRC()
        {
            // MRC needs ConnectionLayoutMRC for its end distances and overlap length, and it fills
            // all three member slots.
            this.layout = new ConnectionLayoutMRC();

            this.member1 = new MemberMRC();
            this.member2 = new MemberMRC();
            this.member3 = new MemberMRC();

            this.predrill = false;
            this.connectionType = ConnectionType.SINGLE;
            this.applicationType = ApplicationTypeMRC.RELATIVE_ANGLE_90;
            this.washer = true;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ProjectAreaMRC(ProjectAreaMRC sourceData)
        {
            // ConnectionLayoutMRC's copy constructor casts the source layout, so the source area
            // must hold an MRC layout.
            this.layout = new ConnectionLayoutMRC(sourceData.layout);

            // All three members must be MemberMRC. A null slot throws when its material is copied.
            this.member1 = new MemberMRC(sourceData.member1);
            this.member2 = new MemberMRC(sourceData.member2);
            this.member3 = new MemberMRC(sourceData.member3);

            this.predrill = sourceData.predrill;
            this.connectionType = sourceData.connectionType;
            this.applicationType = sourceData.applicationType;
            this.washer = sourceData.washer;
        }
    }


    /// <summary>
    /// ProjectAreaのデータ（枠組み壁工法用接合部）
    /// </summary>
    public class ProjectAreaRES : ProjectArea
    {
        /// <summary>
        /// 応用タイプ
        /// </summary>
        public ApplicationTypeRES applicationType;

        /// <summary>
        /// サポート
        /// </summary>
        public Support support;

        /// <summary>
        /// 削孔深さ
        /// </summary>
        public double predrillingDepth;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectAreaRES()
        {
            // Only the RES area sets calculationType explicitly. member1 starts as a NotchedBeam,
            // in line with the NOTCHED_BEAM application type, and member2 and member3 stay null.
            this.calculationType = CalculationType.DESIGN;
            this.layout = new ConnectionLayout();
            this.predrill = false;
            this.applicationType = ApplicationTypeRES.NOTCHED_BEAM;
            this.member1 = new NotchedBeam();
            this.support = new Support();
            this.predrillingDepth = 1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ProjectAreaRES(ProjectAreaRES sourceData)
        {
            this.calculationType = sourceData.calculationType;
            this.layout = new ConnectionLayout(sourceData.layout);
            this.predrill = sourceData.predrill;

            this.applicationType = sourceData.applicationType;

            // member1 is copied only when it is a MemberRES; otherwise the copy's member1 stays
            // null. A MemberRES that is not a NotchedBeam is cast to ReinforcementBeam, so any
            // other subclass throws. The member subtype is not checked against applicationType.
            if (sourceData.member1 is MemberRES)
            {
                var sourceMember = (MemberRES)sourceData.member1;

                if (sourceMember is NotchedBeam)
                {
                    var beam1 = (NotchedBeam)sourceMember;
                    this.member1 = new NotchedBeam(beam1);
                }
                else
                {
                    var beam2 = (ReinforcementBeam)sourceMember;
                    this.member1 = new ReinforcementBeam(beam2);
                }
            }

            // Support is copied into a new instance, so edits to the copy leave the source's
            // support unchanged.
            this.support = new Support(sourceData.support);
            this.predrillingDepth = sourceData.predrillingDepth;
        }
    }


    /// <summary>
    /// 接合部配置
    /// </summary>
    public class ConnectionLayout
    {
        /// <summary>
        /// ねじの本数（木繊維方向）
        /// </summary>
        public int nPar;

        /// <summary>
        /// ねじの本数（木繊維に垂直方向）
        /// </summary>
        public int nPerp;

        /// <summary>
        /// ねじの間隔（木繊維方向）
        /// </summary>
        public double sPar;

        /// <summary>
        /// ねじの間隔（木繊維に垂直方向）
        /// </summary>
        public double sPerp;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConnectionLayout()
        {
            // Base layout defaults are one screw in each direction at spacing 1.
            this.nPar = 1;
            this.nPerp = 1;
            this.sPar = 1;
            this.sPerp = 1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ConnectionLayout(ConnectionLayout sourceData)
        {
            this.nPar = sourceData.nPar;
            this.nPerp = sourceData.nPerp;
            this.sPar = sourceData.sPar;
            this.sPerp = sourceData.sPerp;
        }
    }


    /// <summary>
    /// 接合部配置
    /// </summary>
    public class ConnectionLayoutMRC : ConnectionLayout
    {
        /// <summary>
        /// 端距離（木繊維方向）
        /// </summary>
        public double a3v;

        /// <summary>
        /// 端距離（木繊維に垂直方向）
        /// </summary>
        public double a3h;

        /// <summary>
        /// 重なり合う長さ
        /// </summary>
        public double overlapLength;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConnectionLayoutMRC()
        {
            // The base constructor has already set these to 1. Reassigning them here gives a 2 by
            // 2 grid at spacing 50.
            this.nPar = 2;
            this.nPerp = 2;
            this.sPar = 50;
            this.sPerp = 50;
            this.a3v = 1;
            this.a3h = 1;
            this.overlapLength = 500;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ConnectionLayoutMRC(ConnectionLayout sourceData)
        {
            // The parameter takes the base type so the layout field can be passed directly, but
            // the cast throws InvalidCastException for a plain ConnectionLayout.
            var source = (ConnectionLayoutMRC)sourceData;

            this.nPar = source.nPar;
            this.nPerp = source.nPerp;
            this.sPar = source.sPar;
            this.sPerp = source.sPerp;
            this.a3v = source.a3v;
            this.a3h = source.a3h;
            this.overlapLength = source.overlapLength;
        }
    }


    /// <summary>
    /// 部材
    /// </summary>
    public abstract class Member
    {
        /// <summary>
        /// 対象とする木材
        /// </summary>
        public Material material;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected Member()
        {
        }
    }


    /// <summary>
    /// 部材（木材スクリュウジョイント）
    /// </summary>
    public class MemberSLS : Member
    {
        /// <summary>
        /// せい [mm]
        /// </summary>
        public double height;

        /// <summary>
        /// 幅 [mm]
        /// </summary>
        public double _base;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MemberSLS()
        {
            // Each new member gets its own default Material rather than sharing one instance.
            this.material = new Material();
            this.height = 200;
            this._base = 200;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public MemberSLS(Member sourceData)
        {
            // Throws InvalidCastException for any Member that is not a MemberSLS.
            var source = (MemberSLS)sourceData;

            // Material is copied into a new instance, so editing the copy's material does not
            // touch the source.
            this.material = new Material(sourceData.material);
            this.height = source.height;
            this._base = source._base;
        }
    }


    /// <summary>
    /// 部材（枠組み壁工法用接合部）
    /// </summary>
    public abstract class MemberRES : Member
    {
        /// <summary>
        /// 梁せい [mm]
        /// </summary>
        public double height;

        /// <summary>
        /// 梁幅 [mm]
        /// </summary>
        public double _base;

        /// <summary>
        /// はり端から載荷点やボルトまでの長さ [mm]
        /// </summary>
        public double overhangLength;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected MemberRES()
        {
        }
    }


    /// <summary>
    /// 部材（木材集成用の一面せん断接合具）
    /// </summary>
    public class MemberMRC : Member
    {
        /// <summary>
        /// 幅 [mm]
        /// </summary>
        public double width;

        /// <summary>
        /// 成 [mm]
        /// </summary>
        public double thickness;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MemberMRC()
        {
            // MRC default section: width 500 mm and thickness 200 mm.
            this.material = new Material();
            this.width = 500;
            this.thickness = 200;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public MemberMRC(Member sourceData)
        {
            // Throws InvalidCastException for any Member that is not a MemberMRC.
            var source = (MemberMRC)sourceData;

            this.material = new Material(source.material);
            this.width = source.width;
            this.thickness = source.thickness;
        }
    }


    /// <summary>
    /// 部材タイプ（欠込み梁）
    /// </summary>
    public class NotchedBeam : MemberRES
    {
        /// <summary>
        /// 欠込み長さ [mm]
        /// </summary>
        public double notchedDepth;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotchedBeam()
        {
            // The 200 mm height, 500 mm width and 200 mm overhang match ReinforcementBeam's
            // defaults. Only notchedDepth is specific to this type.
            this.material = new Material();
            this.height = 200;
            this._base = 500;
            this.overhangLength = 200;
            this.notchedDepth = 100;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotchedBeam(Material sourceMaterial)
        {
            // Same dimensions as the parameterless constructor, but with a new Material copied
            // from sourceMaterial instead of a default one.
            this.material = new Material(sourceMaterial);
            this.height = 200;
            this._base = 500;
            this.overhangLength = 200;
            this.notchedDepth = 100;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public NotchedBeam(MemberRES sourceData)
        {
            // The parameter is MemberRES, but the cast throws for a ReinforcementBeam, so callers
            // must check the subtype first, as ProjectAreaRES does.
            var source = (NotchedBeam)sourceData;

            this.material = new Material(source.material);
            this.height = source.height;
            this._base = source._base;
            this.overhangLength = source.overhangLength;
            this.notchedDepth = source.notchedDepth;
        }
    }


    /// <summary>
    /// 部材タイプ（支点補強材）
    /// </summary>
    public class ReinforcementBeam : MemberRES
    {
        /// <summary>
        /// 載荷長さ [mm]
        /// </summary>
        public double loadSpan;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReinforcementBeam()
        {
            this.material = new Material();
            this.height = 200;
            this._base = 500;
            this.overhangLength = 200;
            this.loadSpan = 100;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReinforcementBeam(Material sourceMaterial)
        {
            this.material = new Material(sourceMaterial);
            this.height = 200;
            this._base = 500;
            this.overhangLength = 200;
            this.loadSpan = 100;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public ReinforcementBeam(ReinforcementBeam sourceData)
        {
            // Unlike NotchedBeam's copy constructor, this one takes the concrete type, so no cast
            // is needed.
            this.material = new Material(sourceData.material);
            this.height = sourceData.height;
            this._base = sourceData._base;
            this.overhangLength = sourceData.overhangLength;
            this.loadSpan = sourceData.loadSpan;
        }
    }


    /// <summary>
    /// 部材タイプ（支点補強材・欠込み梁で使用）
    /// </summary>
    public class Support
    {
        /// <summary>
        /// 支持部区分
        /// </summary>
        public SupportType type;

        /// <summary>
        /// 梁せい [mm]
        /// </summary>
        public double height;

        /// <summary>
        /// 梁幅 [mm]
        /// </summary>
        public double _base;

        /// <summary>
        /// 受圧する梁せい [mm]
        /// </summary>
        public double length;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Support()
        {
            // Default support is an end support 100 mm high, 500 mm wide, with a 150 mm length.
            this.type = SupportType.END_SUPPORT;
            this.height = 100;
            this._base = 500;
            this.length = 150;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public Support(Support sourceData)
        {
            // A null sourceData throws NullReferenceException here.
            this.type = sourceData.type;
            this.height = sourceData.height;
            this._base = sourceData._base;
            this.length = sourceData.length;
        }
    }
}
