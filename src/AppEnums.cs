namespace DrariRen
{
    /// <summary>
    /// Index of each picture slot of a WQ record in FormMain.m_expfiles and m_nAddPictoIdx.
    /// </summary>
    public enum EXPID
    {
        EXP_CropExplanationPic = 0,
        EXP_WQAttachment = 1,
        EXP_AnswerPic = 2,
        EXP_ConceptPic = 3
    }

    /// <summary>
    /// The picture parts of a WQ record, in the order of FormMain.eExpFileType; PA_TOTAL_PART
    /// counts them.
    /// </summary>
    public enum PartType
    {
        PA_WQCROP_PIC = 0,
        PA_WQATTACH_PIC = 1,
        PA_ANSPIC1_PIC = 2,
        PA_CONCEPTPIC_PIC = 3,
        PA_TOTAL_PART = 4
    }

    /// <summary>
    /// Whether the main window's record is being added (IDLE_MODE) or edited.
    /// </summary>
    public enum OPMODE
    {
        IDLE_MODE = 0
    }
}
