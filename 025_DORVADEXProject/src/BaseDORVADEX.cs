/*
 * Holds one project's input data (area, note, loads and safety factors) and stores it as JSON. The
 * constructors either build defaults picked by a program code ("MRC", "RES" or "SLS") or copy
 * another instance through each part's copy constructor. Save serializes the whole object with
 * Newtonsoft.Json and writes "$type" entries so that fields declared as abstract or base types
 * keep their concrete subclasses. Load parses the file into a token tree and checks every "$type"
 * entry against this assembly's DORVADEX.Project namespace before any object is built. It then
 * deserializes into a temporary instance and copies its parts into this one.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalculatorHelper;

namespace DORVADEX.Project
{
    /// <summary>
    /// The copy constructor and Load build new part objects instead of keeping references to the
    /// source's parts, so editing a copy leaves the source untouched.
    /// </summary>
    public class BaseDORVADEX : Base
    {
        /// <summary>
        /// プロジェクトエリア
        /// </summary>
        public ProjectArea projectArea;

        /// <summary>
        /// プロジェクトノート
        /// </summary>
        public ProjectNote projectNote;
        
        /// <summary>
        /// 荷重条件
        /// </summary>
        public Loads loads;

        /// <summary>
        /// 安全率
        /// </summary>
        public SafetyFactors safetyFactors;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseDORVADEX()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prog">プログラム区分</param>
        public BaseDORVADEX(string prog) : base(prog)
        {
            // Note, loads and safety factors are created for every code. Loads chooses MRC or
            // RES/SLS load classes, and SafetyFactors chooses the per-code material factor set.
            projectNote = new ProjectNote();
            loads = new Loads(prog);
            safetyFactors = new SafetyFactors(prog);

            // A code outside these three cases leaves projectArea null.
            switch (prog)
            {
                case "MRC":
                    projectArea = new ProjectAreaMRC();
                    break;
                case "RES":
                    projectArea = new ProjectAreaRES();
                    break;
                case "SLS":
                    projectArea = new ProjectAreaSLS();
                    break;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sourceData">ソースとなるオブジェクト</param>
        public BaseDORVADEX(Base sourceData) : base(sourceData)
        {
            // The cast throws InvalidCastException when sourceData is a Base that is not a
            // BaseDORVADEX.
            var sourceBaseDORVADEX = (BaseDORVADEX)sourceData;

            projectNote = new ProjectNote(sourceBaseDORVADEX.projectNote);
            loads = new Loads(sourceBaseDORVADEX.loads);
            safetyFactors = new SafetyFactors(sourceBaseDORVADEX.safetyFactors);

            // The area subtype comes from the runtime type of the source's area, so no program
            // code is needed. A null or other subtype leaves projectArea null.
            if (sourceBaseDORVADEX.projectArea is ProjectAreaMRC)
            {
                var sourceProjectArea = (ProjectAreaMRC)sourceBaseDORVADEX.projectArea;
                projectArea = new ProjectAreaMRC(sourceProjectArea);
            }
            else if (sourceBaseDORVADEX.projectArea is ProjectAreaRES)
            {
                var sourceProjectArea = (ProjectAreaRES)sourceBaseDORVADEX.projectArea;
                projectArea = new ProjectAreaRES(sourceProjectArea);
            }
            else if (sourceBaseDORVADEX.projectArea is ProjectAreaSLS)
            {
                var sourceProjectArea = (ProjectAreaSLS)sourceBaseDORVADEX.projectArea;
                projectArea = new ProjectAreaSLS(sourceProjectArea);
            }
        }

        /// <summary>
        /// 入力データを保存する
        /// </summary>
        /// <param name="filename">ファイル名（フルパス）</param>
        /// <returns></returns>
        public override bool Save(string filename)
        {
            StreamWriter sw = new StreamWriter(filename);

            // TypeNameHandling.Auto writes "$type" only where the runtime type differs from the
            // declared type, e.g. projectArea declared as ProjectArea but holding a
            // ProjectAreaMRC.
            JsonSerializerSettings JSSettings = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto };
            string json = JsonConvert.SerializeObject(this, JSSettings);

            sw.WriteLine(json);

            sw.Close();

            // An I/O failure is thrown to the caller rather than returned as false, unlike Load.
            return true;
        }

        /// <summary>
        /// 入力データを読み込む
        /// </summary>
        /// <param name="filename">ファイル名（フルパス）</param>
        /// <param name="prog">プログラム区分</param>
        /// <returns></returns>
        public override bool Load(string filename, string prog)
        {
            try
            {
                StreamReader sr = new StreamReader(filename);
                string str = sr.ReadToEnd();
                sr.Close();

                JsonSerializerSettings JSSettings = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto };

                // Parsing to a JToken first lets the type names be checked before any object is
                // constructed from them.
                JToken root = JToken.Parse(str);
                // Throws JsonSerializationException on an unexpected type, which the catch below
                // turns into false.
                CheckTypeNames(root);

                // Using the same settings as Save restores the concrete subclasses named by
                // "$type".
                BaseDORVADEX deserializeData = root.ToObject<BaseDORVADEX>(JsonSerializer.Create(JSSettings));

                // The prog argument, not the file, selects the area subtype. If the file holds a
                // different subtype, the cast throws InvalidCastException and Load returns false.
                // An unknown prog leaves the current projectArea unchanged.
                switch (prog)
                {
                    case "MRC":
                        var dataMRC = (ProjectAreaMRC)deserializeData.projectArea;
                        projectArea = new ProjectAreaMRC(dataMRC);
                        break;
                    case "RES":
                        var dataRES = (ProjectAreaRES)deserializeData.projectArea;
                        projectArea = new ProjectAreaRES(dataRES);
                        break;
                    case "SLS":
                        var dataSLS = (ProjectAreaSLS)deserializeData.projectArea;
                        projectArea = new ProjectAreaSLS(dataSLS);
                        break;
                }

                // These copies run after projectArea has already been replaced, so an exception
                // here returns false with the area already updated.
                projectNote = new ProjectNote(deserializeData.projectNote);
                loads = new Loads(deserializeData.loads);
                safetyFactors = new SafetyFactors(deserializeData.safetyFactors);

                return true;
            }
            catch (Exception e)
            {
                // Any exception, from a missing file to a rejected type name, is written to the
                // console and reported as false.
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// 型情報がプロジェクトデータの型だけを指しているか確認する
        /// </summary>
        /// <param name="token">JSONトークン</param>
        private static void CheckTypeNames(JToken token)
        {
            // Only a property named "$type" is examined. A non-string value gives a null typeName,
            // which is rejected.
            JProperty property = token as JProperty;
            if (property != null && property.Name == "$type")
            {
                string typeName = property.Value.Type == JTokenType.String ? (string)property.Value : null;
                if (!IsProjectTypeName(typeName))
                {
                    throw new JsonSerializationException("Unexpected type in project file: " + typeName);
                }
            }

            // The children of a JProperty are its value, so the recursion reaches every nested
            // object and array.
            foreach (JToken child in token.Children())
            {
                CheckTypeNames(child);
            }
        }

        /// <summary>
        /// プロジェクトデータの型名か判定する
        /// </summary>
        /// <param name="typeName">型名</param>
        /// <returns></returns>
        private static bool IsProjectTypeName(string typeName)
        {
            if (typeName == null)
            {
                return false;
            }

            Assembly assembly = typeof(BaseDORVADEX).Assembly;
            // A "$type" value has the form "Namespace.Type, AssemblyName". For example,
            // "DORVADEX.Project.ProjectAreaMRC, X" passes this check only when X equals this
            // assembly's simple name. A value with no comma skips the assembly check.
            string[] parts = typeName.Split(',');
            if (parts.Length > 1 && parts[1].Trim() != assembly.GetName().Name)
            {
                return false;
            }

            // GetType returns null instead of throwing because of the false argument. The type
            // must exist in this assembly and sit directly in DORVADEX.Project; sub-namespaces
            // fail the equality test.
            Type type = assembly.GetType(parts[0].Trim(), false);
            return type != null && type.Namespace == "DORVADEX.Project";
        }
    }
}
