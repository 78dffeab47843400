/*
 * Declares the data shapes FormMain works with: two kinds of question record, the answer,
 * attachment, concept and similar-question entries tied to a question by an integer ID, and a
 * concept record keyed by subject. It also holds two shared limits, one upload callback instance
 * and the preview-type enum.
 */
using System.Windows.Forms;
using System.Media;


namespace DrariRen
{
    public partial class FormMain : Form
    {

        /// <summary>
        /// Both limits are static but not readonly, so any FormMain code can change them at runtime
        /// for every instance.
        /// </summary>
        private static int MAX_PIC_TYPE     = 5;
        private static int MAX_OUTPUT_COUNT = 300;

        //
        // 从图书位置开始的录题信息(一题一页)
        //
        public struct EXAMRECORDs
        {
            public string fUser;
            public string fGrade;
            public string fSubject;
            public string fCropPicPath;   // 原题位置
            public string fAnswerPicPath; // 答案位置
            /// <summary>
            /// A single string, unlike EXAMRECORD2s, which keeps date and time in separate fields.
            /// </summary>
            public string fCropDatetime;
            public string fPicTag;    // 一句话题目，以后做标题用的
        }

        //
        // 从错题大全开始的录题信息(碎片记忆)
        //
        public struct EXAMRECORD2s
        {
            public string fUser;
            public string fGrade;
            public string fSubject;
            public string fWQPic;
            public string fCreateDate;
            public string fCreateTime;
            public string fPicTag;    // 一句话题目，以后做标题用的
            public string fWQSource;
            public string fWQTopic;
            public string fWQReason;
            public int    fWQImportance;
            public int    fWQMastery;
            public string fWQType;
            public string fWQKind;
        }

        public struct WQANSWERs
        {
            public string fAnswerName;
            public string fAnswerPic;
            public string fAnswerText;
            public string fCreateDate;
            /// <summary>
            /// The same integer field appears in the attachment, concept and similar entries, so
            /// all four kinds can be grouped under one question.
            /// </summary>
            public int    fWQID;
        }

        public struct WQATTACHs
        {
            public string fAttachName;
            public string fAttachPic;
            public string fCreateDate;
            public int    fWQID;
        }

        public struct WQCONCEPTs
        {
            public string fConceptName;
            public string fConceptPic;
            public string fConceptText;
            public string fCreateDate;
            public int    fWQID;
        }
        public struct WQSIMILARs
        {
            public string fSimilarName;
            /// <summary>
            /// Together with fWQID this forms one link between two question IDs.
            /// </summary>
            public int    fSimilarWQID;
            public string fCreateDate;
            public int    fWQID;
        }

        //图片上传回调函数
        private static UploadConnector.UPLOADER_CALLBACK cbUploadState
            = new UploadConnector.UPLOADER_CALLBACK(UploadListener);

        // 成果预览方式
        private enum eExpFileType : int
        {
            WQ = 0,
            ATTACH,
            ANSWER1,
            CONCEPT,
            /// <summary>
            /// As the last member with implicit numbering, MAX is 4, the count of the preview types
            /// before it.
            /// </summary>
            MAX,
        }

        public struct sREC_CONCEPT
        {
            public string fSubjectID;
            public string fTopic;
            public string fConcept;
            public string fConceptPic;
            public string fConceptText;
        }
    }
}
