namespace DORVADEX.Project
{
    /// <summary>
    /// 荷重の継続期間
    /// </summary>
    public enum LoadsDuration
    {
        PERMANENT,            // 恒久
        LONG_TERM,            // 長期
        MEDIUM_TERM,          // 中期
        SHORT_TERM,           // 短期
        INSTANTANEOUS         // 瞬間（地震時）
    }

    /// <summary>
    /// ねじの配置
    /// </summary>
    public enum ScrewArrangement
    {
        CROSSED_SCREW_PAIR,   // クロススクリュウ
        SINGLE_SLANTED_SCREW, // 傾斜スクリュウ
    }

    /// <summary>
    /// 適用タイプ
    /// </summary>
    public enum ApplicationTypeMRC
    {
        RELATIVE_ANGLE_90,    // 直交
        RELATIVE_ANGLE_180,   // 平行
    }

    /// <summary>
    /// 計算区分
    /// </summary>
    public enum CalculationType
    {
        DESIGN,               // 完成後の寸法に応じた断面性能の設計
        VERIFICATION,         // 断面性能の照査
    }

    /// <summary>
    /// 接合部のタイプ
    /// </summary>
    public enum ConnectionType
    {
        SINGLE,               // 一面せん断
        DOUBLE,               // 二面せん断
    }

    /// <summary>
    /// 適用タイプ
    /// </summary>
    public enum ApplicationTypeRES
    {
        NOTCHED_BEAM,              // 欠き込み梁
        REINFORCEMENT_AT_SUPPORT,  // 支点補強材
    }

    /// <summary>
    /// 支持部タイプ
    /// </summary>
    public enum SupportType
    {
        END_SUPPORT,          // 単端部支持
        INTERMEDIATE_SUPPORT, // 中間支持
    }

}
