/*
 * Reads a .msg message file through the OutlookStorage Message class and keeps its subject,
 * bodies, sender, sent time, recipients and attachments as strings. The public properties and
 * indexed accessors return these strings, with "" in place of null. LoadFile does all the work in
 * one pass: it copies the fields out of the message and writes every attachment into the temp
 * folder, or into the TempGuid subfolder, under a numbered name. When no usable HTML body remains,
 * it builds one from the RTF body through a COM converter, points its cid: image links at the
 * written files, can add a header table, and saves it beside them. TempGuid, AllowWordHTML and
 * IncludeHeader are read during LoadFile, so they take effect only when set before it.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using iwantedue.OutlookStorage;
using Microsoft.VisualBasic;

namespace MsgReader
{

    /// <summary>
    /// Object-oriented access and manipulation of an .msg file
    /// in the form of a Microsoft Office Outlook email message item.
    /// </summary>
    public class MsgReader
    {
        private string mstrSubject;
        private string mstrBody;
        private string mstrRTFBody;
        private string mstrHTMLBody;
        /// <summary>
        /// The three recipient arrays are parallel: index i of each describes the same recipient,
        /// in the order the message lists them.
        /// </summary>
        private string[] mstrRecipientTypes;
        private string[] mstrRecipientNames;
        private string[] mstrRecipientEmails;
        private bool mblnAllowWordHTML;
        private string mstrFileName;
        /// <summary>
        /// Subfolder name under the temp path; empty means files are written to the temp path
        /// itself.
        /// </summary>
        private string mstrTempGuid;
        /// <summary>
        /// Attachment names relative to the output folder, such as "000005_a.png"; index i matches
        /// attachment i of the message and of mstrAttachmentContentIDs.
        /// </summary>
        private string[] mstrAttachments;
        private string[] mstrAttachmentContentIDs;
        /// <summary>
        /// Output folder as a backslash path ending in a separator; mstrHTMLTempLocation holds the
        /// same folder as the file URL that image links in the HTML body are built from.
        /// </summary>
        private string mstrTempLocation;
        private string mstrHTMLTempLocation;
        private string mstrFrom;
        private string mstrFromAddress;
        private string msSent;
        private bool mblnIncludeMSGHeader;

        /// <summary>
        /// Loads and extracts the requested .msg file
        /// </summary>
        /// <param name="sFileName">The full path and filename of the . msg file</param>
        public void LoadFile(string sFileName)
        {
            long iPos;
            long lTriesLeft;
            iwantedue.OutlookStorage.Recipient oNextRecipient;
            FileStream fs;

            // Fields are reset so that values from an earlier LoadFile call on this instance do
            // not carry over; mstrFromAddress is instead assigned by the retry loop below.
            mstrSubject = "";
            mstrBody = "";
            mstrRTFBody = "";
            mstrHTMLBody = "";
            mstrFileName = "";
            mstrFrom = "";
            msSent = "";

            // Keeps only the part after the last backslash: "C:\mail\a.msg" gives iPos 8 and
            // length 13, so Right takes 5 characters, "a.msg". This name later labels the .rtf and
            // .html files.
            iPos = Strings.InStrRev(sFileName, @"\");
            if (iPos > 0)
                mstrFileName = Strings.Right(sFileName, (int)(Strings.Len(sFileName) - iPos));
            else
                mstrFileName = sFileName;

            mstrRecipientTypes = null;
            mstrRecipientNames = null;
            mstrRecipientEmails = null;
            mstrAttachments = null;
            mstrAttachmentContentIDs = null;

            iwantedue.OutlookStorage.Message oMsg;

            try
            {
                // The first attempt reads the file in place; the stream is closed as soon as the
                // Message constructor returns.
                using (fs = File.OpenRead(sFileName))
                    oMsg = new iwantedue.OutlookStorage.Message(fs);
            }
            catch (Exception)
            {
                // If the direct read throws for any reason, the file is copied to a fresh temp
                // file and read from there. GetTempFileName already creates that file empty, which
                // is why the copy must overwrite. The finally removes the copy whether parsing
                // succeeds or not, and a second failure reaches the caller.
                string sTemp = Path.GetTempFileName();
                File.Copy(sFileName, sTemp, true);
                try
                {
                    using (fs = File.OpenRead(sTemp))
                        oMsg = new iwantedue.OutlookStorage.Message(fs);
                }
                finally
                {
                    File.Delete(sTemp);
                }
            }

            mstrSubject = RemoveChr0(oMsg.Subject);
            mstrBody = RemoveChr0(oMsg.BodyText);
            mstrRTFBody = RemoveChr0(oMsg.BodyRTF);
            mstrHTMLBody = RemoveChr0(oMsg.BodyHTML);

            mstrFrom = RemoveChr0(oMsg.From);
            // The sender address is read at most twice. A value containing "@" ends the loop;
            // otherwise the loop waits 200 ms and pumps window messages before the next read. Two
            // misses cost 400 ms, and the last value read is kept even without an "@".
            lTriesLeft = 2;
            while (lTriesLeft > 0L)
            {
                mstrFromAddress = RemoveChr0(oMsg.FromAddress);
                if (Strings.InStr(mstrFromAddress, "@") != 0)
                    break;
                lTriesLeft -= 1L;
                Thread.Sleep(200);
                Application.DoEvents();
            }
            msSent = oMsg.ReceivedOrSentTime.ToString();

            if (string.IsNullOrEmpty(mstrHTMLBody))
                mstrHTMLBody = "";

            // Only a body containing "<html " with a trailing space, compared ignoring case, is
            // kept. Anything else is emptied, which makes SetHTMLBody rebuild the HTML from the
            // RTF body.
            if (Strings.InStr(mstrHTMLBody, "<html ", CompareMethod.Text) == 0)
                mstrHTMLBody = "";

            // With AllowWordHTML false, HTML carrying the Word office namespace is emptied and
            // likewise rebuilt from RTF.
            if (!mblnAllowWordHTML)
            {
                if (Strings.InStr(mstrHTMLBody, "urn:schemas-microsoft-com:office:word", CompareMethod.Text) > 0)
                {
                    mstrHTMLBody = "";
                }
            }

            // Count - 1 + 1 equals Count, so a message with no recipients or attachments gets
            // empty arrays and the count properties return 0. The arrays must exist before
            // ProcessAttachments, which fills the attachment arrays by index.
            mstrRecipientTypes = new string[oMsg.Recipients.Count - 1 + 1];
            mstrRecipientNames = new string[oMsg.Recipients.Count - 1 + 1];
            mstrRecipientEmails = new string[oMsg.Recipients.Count - 1 + 1];
            mstrAttachments = new string[oMsg.Attachments.Count - 1 + 1];
            mstrAttachmentContentIDs = new string[oMsg.Attachments.Count - 1 + 1];

            // Attachments are written before SetHTMLBody because SetHTMLImages builds image links
            // from the names stored in mstrAttachments.
            ProcessAttachments(oMsg);

            for (iPos = 0L; iPos <= oMsg.Recipients.Count - 1; iPos++)
            {
                oNextRecipient = oMsg.Recipients[(int)iPos];

                // Any type other than To or Cc is reported as "BCC".
                switch (oNextRecipient.Type)
                {
                    case iwantedue.OutlookStorage.RecipientType.To:
                        mstrRecipientTypes[(int)iPos] = "To";
                        break;
                    case iwantedue.OutlookStorage.RecipientType.Cc:
                        mstrRecipientTypes[(int)iPos] = "CC";
                        break;
                    default:
                        mstrRecipientTypes[(int)iPos] = "BCC";
                        break;
                }

                mstrRecipientNames[(int)iPos] = RemoveChr0(oNextRecipient.DisplayName);

                string strEmail = RemoveChr0(oNextRecipient.Email);
                if (string.IsNullOrEmpty(strEmail))
                    mstrRecipientEmails[(int)iPos] = "";
                else
                    mstrRecipientEmails[(int)iPos] = strEmail;
            }

            // SetHTMLBody runs after the recipient loop because SetHTMLHeader lists
            // mstrRecipientNames.
            SetHTMLBody(oMsg);

            // Disposal comes last because SetHTMLBody still reads the message's attachments.
            oMsg.Dispose();
        }

        /// <summary>
        /// The name of the sub directory of the temp directory
        /// that receives the extracted files.
        /// </summary>
        public string TempGuid
        {
            get { return mstrTempGuid; }
            // Set this before LoadFile, because ProcessAttachments and SetHTMLBody read
            // mstrTempGuid while loading. With an empty value the existence check tests the temp
            // path itself, so no folder is created.
            set
            {
                mstrTempGuid = value;
                if (!Directory.Exists(Path.GetTempPath() + @"\" + mstrTempGuid))
                    Directory.CreateDirectory(Path.GetTempPath() + @"\" + mstrTempGuid);

                if (string.IsNullOrEmpty(mstrTempGuid))
                    mstrTempLocation = Path.GetTempPath() + @"\";
                else
                    mstrTempLocation = Path.GetTempPath() + @"\" + mstrTempGuid + @"\";

                if (string.CompareOrdinal(Strings.Mid(mstrTempLocation, 2, 1), ":") == 0)
                    mstrHTMLTempLocation = "file://" + Strings.Replace(mstrTempLocation, @"\", "/");
                else
                    mstrHTMLTempLocation = "file:///" + Strings.Replace(mstrTempLocation, @"\", "/");
            }
        }

        /// <summary>
        /// The Date and Time the Message was Sent.
        /// </summary>
        public string SentOn
        {
            get
            {
                if (string.IsNullOrEmpty(msSent))
                {
                    return "";
                }
                return msSent;
            }
        }

        /// <summary>
        /// Read only inside LoadFile; when false, Word-generated HTML is discarded in favour of
        /// HTML converted from RTF.
        /// </summary>
        public bool AllowWordHTML
        {
            get { return mblnAllowWordHTML; }
            set { mblnAllowWordHTML = value; }
        }

        /// <summary>
        /// Read only while SetHTMLBody rebuilds the HTML, so the header table is added only to HTML
        /// made from the RTF body, never to HTML the message already carried.
        /// </summary>
        public bool IncludeHeader
        {
            get { return mblnIncludeMSGHeader; }
            set { mblnIncludeMSGHeader = value; }
        }

        public string Subject
        {
            get
            {
                if (string.IsNullOrEmpty(mstrSubject))
                    return "";
                else
                    return mstrSubject;
            }
        }

        public string Body
        {
            get
            {
                if (string.IsNullOrEmpty(mstrBody))
                    return "";
                else
                    return mstrBody;
            }
        }

        public string RTFBody
        {
            get
            {
                if (string.IsNullOrEmpty(mstrRTFBody))
                    return "";
                else
                    return mstrRTFBody;
            }
        }

        public string HTMLBody
        {
            get
            {
                if (string.IsNullOrEmpty(mstrHTMLBody))
                {
                    return "";
                }
                return mstrHTMLBody;
            }
        }

        /// <summary>
        /// Reads the array length directly; the array is null until LoadFile has run.
        /// </summary>
        public long AttachmentCount
        {
            get { return mstrAttachments.Length; }
        }

        /// <summary>
        /// Returns the stored relative name, not a full path. A negative or out-of-range index
        /// gives "" instead of throwing.
        /// </summary>
        public string AttachmentFile(long lItem)
        {
            if (lItem < 0)
                return "";
            else if (lItem < mstrAttachments.Length)
            {
                if (string.IsNullOrEmpty(mstrAttachments[(int)lItem]))
                {
                    return "";
                }
                return mstrAttachments[(int)lItem];
            }
            return "";
        }

        /// <summary>
        /// All three recipient arrays share this length, so the same count bounds RecipientType,
        /// RecipientName and RecipientEmail.
        /// </summary>
        public long RecipientCount
        {
            get { return mstrRecipientEmails.Length; }
        }

        /// <summary>
        /// Gives "To", "CC" or "BCC"; a negative or out-of-range index gives "".
        /// </summary>
        public string RecipientType(long lItem)
        {
            if (lItem < 0)
                return "";
            else if (lItem < mstrRecipientTypes.Length)
            {
                if (string.IsNullOrEmpty(mstrRecipientTypes[(int)lItem]))
                {
                    return "";
                }
                return mstrRecipientTypes[(int)lItem];
            }
            return "";
        }

        public string RecipientName(long lItem)
        {
            if (lItem < 0)
                return "";
            else if (lItem < mstrRecipientNames.Length)
            {
                if (string.IsNullOrEmpty(mstrRecipientNames[(int)lItem]))
                {
                    return "";
                }
                return mstrRecipientNames[(int)lItem];
            }
            return "";
        }

        public string RecipientEmail(long lItem)
        {
            if (lItem < 0)
                return "";
            else if (lItem < mstrRecipientEmails.Length)
            {
                if (string.IsNullOrEmpty(mstrRecipientEmails[(int)lItem]))
                {
                    return "";
                }
                return mstrRecipientEmails[(int)lItem];
            }
            return "";
        }

        /// <summary>
        /// Null before LoadFile; afterwards RemoveChr0 guarantees a non-null string.
        /// </summary>
        public string Sender()
        {
            return mstrFrom;
        }

        /// <summary>
        /// Holds whatever the last read in LoadFile returned, with or without an "@".
        /// </summary>
        public string SenderAddress()
        {
            return mstrFromAddress;
        }

        /// <summary>
        /// Each attachment is written under a six-digit prefix derived from how many files the
        /// output folder holds at that moment. Each write adds a file, so the next attachment in
        /// the loop counts one more.
        /// </summary>
        private void ProcessAttachments(iwantedue.OutlookStorage.Message oMsg)
        {
            long lItem = 0L;

            iwantedue.OutlookStorage.Attachment oAttach;
            FileStream fs;
            string sNextFile, sOutFile, sAttachName;
            for (lItem = 0L; lItem <= oMsg.Attachments.Count - 1; lItem += 1L)
            {
                oAttach = oMsg.Attachments[(int)lItem];
                sAttachName = AttachmentFileName(oAttach.Filename);

                if (string.IsNullOrEmpty(mstrTempGuid))
                {
                    // With 4 files present, 1000001 + 4 = 1000005 and the last six digits give
                    // "000005". At 999999 files the sum 2000000 wraps the prefix to "000000".
                    sNextFile = (
                        Strings.Right(
                        (1000001 + Directory.GetFiles(Path.GetTempPath() + @"\").Length).ToString(), 6));
                    sOutFile = Path.GetTempPath();
                    if (string.CompareOrdinal(Strings.Right(sOutFile, 1), @"\") != 0)
                        sOutFile += @"\";
                    sOutFile = sOutFile + sNextFile + "_" + sAttachName;
                }
                else
                {
                    sNextFile = (
                        Strings.Right(
                        (1000001 +
                        Directory.GetFiles(
                        Path.GetTempPath() + @"\" + mstrTempGuid + @"\").Length).ToString(),
                        6));
                    sOutFile = Path.GetTempPath();
                    if (string.CompareOrdinal(Strings.Right(sOutFile, 1), @"\") != 0)
                        sOutFile += @"\";
                    sOutFile = sOutFile + mstrTempGuid + @"\" + sNextFile + "_" + sAttachName;
                }

                // A NUL in the assembled path cuts it off there, together with everything after
                // it.
                if (sOutFile.IndexOf('\0') >= 0)
                    sOutFile = sOutFile.Substring(0, sOutFile.IndexOf('\0'));

                // FileMode.Create replaces an existing file of the same name rather than failing.
                fs = File.Open(sOutFile, FileMode.Create, FileAccess.Write);
                fs.Write(oAttach.Data, 0, oAttach.Data.Length);
                fs.Close();
                fs.Dispose();
                // Only the numbered name is kept; readers combine it with the output folder
                // themselves.
                mstrAttachments[(int)lItem] = sNextFile + "_" + sAttachName;
                mstrAttachmentContentIDs[(int)lItem] = oAttach.ContentId;
            }
        }

        /// <summary>
        /// Truncates at the first NUL and then drops any directory part, so "..\x\a.png" gives
        /// "a.png". Null or empty gives "", and the attachment is then written as just its number
        /// and an underscore.
        /// </summary>
        private static string AttachmentFileName(string strName)
        {
            if (string.IsNullOrEmpty(strName))
                return "";
            int iPos = strName.IndexOf('\0');
            if (iPos >= 0)
                strName = strName.Substring(0, iPos);
            return Path.GetFileName(strName);
        }

        /// <summary>
        /// Rewrites image references in the HTML body to the written attachment files, in two
        /// passes per attachment: an exact "cid:" plus content ID replacement, then a search for
        /// "cid:" plus file name plus "@".
        /// </summary>
        private void SetHTMLImages(iwantedue.OutlookStorage.Message oMsg)
        {
            long lItem = 0L;
            long iPos = 0L;

            for (lItem = 0L; lItem <= oMsg.Attachments.Count - 1; lItem++)
            {
                iwantedue.OutlookStorage.Attachment oAttach = oMsg.Attachments[(int)lItem];

                if (oAttach.ContentId != null)
                {
                    // A content ID of only spaces is skipped, since "cid:" followed by spaces
                    // would match unrelated text.
                    if (string.CompareOrdinal(Strings.Trim(oAttach.ContentId), "") != 0)
                    {
                        // Strings.Replace here compares case-sensitively, so the content ID must
                        // match exactly as stored.
                        mstrHTMLBody = Strings.Replace(mstrHTMLBody,
                            "cid:" + oAttach.ContentId,
                            mstrHTMLTempLocation + mstrAttachments[(int)lItem]);
                    }
                }

                // This search ignores case and covers links of the form cid:name@suffix that the
                // content ID replacement above did not catch.
                iPos = Strings.InStr(mstrHTMLBody, "cid:" + oAttach.Filename + "@", CompareMethod.Text);
                while (iPos > 0L)
                {
                    long iPos2 = Strings.InStr((int)iPos, mstrHTMLBody, "\"", CompareMethod.Text);
                    if (iPos2 > 0L)
                    {
                        mstrHTMLBody =
                            Strings.Left(mstrHTMLBody, (int)(iPos - 1L)) +
                            mstrHTMLTempLocation +
                            mstrAttachments[(int)lItem] +
                            Strings.Right(mstrHTMLBody, (int)(Strings.Len(mstrHTMLBody) - iPos2 + 1L));
                        // The search restarts at the same position, which now holds the start of
                        // the inserted URL.
                        iPos = Strings.InStr((int)iPos, mstrHTMLBody, "cid:" + oAttach.Filename + "@", CompareMethod.Text);
                    }
                    else
                        iPos = 0L;
                }
            }
        }

        private void SetHTMLBody(iwantedue.OutlookStorage.Message oMsg)
        {
            dynamic oConv;
            if (string.CompareOrdinal(mstrHTMLBody, "") == 0)
            {
                // Creates the COM converter by its ProgID through late binding; the dynamic
                // variable lets the property calls below compile without a type library.
                oConv = Interaction.CreateObject("Dten600.FileConverter", "");

                // Only a non-empty RTF body is written to a numbered .rtf file in the output
                // folder and handed to the converter as its input file.
                if (string.CompareOrdinal(mstrRTFBody, "") != 0)
                {
                    string sRTFFileName;
                    if (string.IsNullOrEmpty(mstrTempGuid))
                        sRTFFileName = Path.GetTempPath() + @"\" +
                            Strings.Right((1000001 + Directory.GetFiles(Path.GetTempPath() + @"\").Length).ToString(), 6) +
                            "_" + mstrFileName + ".rtf";
                    else
                        sRTFFileName = Path.GetTempPath() + @"\" +
                            mstrTempGuid + @"\" + Strings.Right(
                            (1000001 +
                            Directory.GetFiles(
                            Path.GetTempPath() + @"\" +
                            mstrTempGuid + @"\").Length).ToString(), 6) +
                            "_" + mstrFileName + ".rtf";
                    StreamWriter swOut = new StreamWriter(sRTFFileName);
                    swOut.Write(mstrRTFBody);
                    swOut.Dispose();
                    oConv.InputFile = sRTFFileName;
                }
                oConv.OutputFormat = 226;
                // The converter returns its result as a string, which becomes the new HTML body.
                oConv.OutputToString = true;
                oConv.Execute();
                mstrHTMLBody = oConv.OutputString;
                oConv = null;
                string sHTMLFileName;
                // This name is numbered after the .rtf file was written, so when that file was new
                // the counter is one higher: 000007_a.msg.rtf, then 000008_a.msg.html.
                if (string.IsNullOrEmpty(mstrTempGuid))
                    sHTMLFileName = (
                        Path.GetTempPath() + @"\" + Strings.Right(
                        (1000001 +
                        Directory.GetFiles(Path.GetTempPath() + @"\").Length).ToString(), 6) + "_" +
                        mstrFileName + ".html");
                else
                    sHTMLFileName = Path.GetTempPath() + @"\" + mstrTempGuid + @"\" +
                        Strings.Right((1000001 +
                        Directory.GetFiles(Path.GetTempPath() + @"\" +
                        mstrTempGuid + @"\").Length).ToString(), 6) + "_" +
                        mstrFileName + ".html";
                // Image links are rewritten only here, on the rebuilt HTML; HTML kept from the
                // message keeps its cid: links.
                SetHTMLImages(oMsg);

                // Removes the whole table containing the "<!-- field: Filename -->" marker. The
                // marker's position is found first, then the last "<table " at or before it, then
                // the first "</table>" after that table's start. InStr positions are 1-based and
                // pass through strings and Val.
                string strTempField = Strings.InStr(mstrHTMLBody, "<!-- field: Filename -->", CompareMethod.Text).ToString();
                if (Conversion.Val(strTempField) > 0)
                {
                    strTempField = Strings.InStrRev(mstrHTMLBody, @"<table ", (int)Conversion.Val(strTempField), CompareMethod.Text).ToString();
                    if (Conversion.Val(strTempField) > 0)
                    {
                        string strTemp = Strings.InStr((int)Conversion.Val(strTempField), mstrHTMLBody, @"</table>", CompareMethod.Text).ToString();
                        if (Conversion.Val(strTemp) > 0)
                        {
                            // With length 100, table start 10 and "</table>" at 50, Left keeps the
                            // 9 characters before the table. Right keeps 100 - 50 - 7 = 43
                            // characters, positions 58 to 100, which drops the 8-character closing
                            // tag as well.
                            mstrHTMLBody = Strings.Left(mstrHTMLBody, (int)(Math.Round(Conversion.Val(strTempField) - 1)))
                                + Strings.Right(mstrHTMLBody, (int)(Math.Round(Strings.Len(mstrHTMLBody) - Conversion.Val(strTemp) - 7)));
                        }
                    }
                }

                if (mblnIncludeMSGHeader)
                    SetHTMLHeader(oMsg);

                // The saved copy has the folder URL removed, leaving links such as "000003_a.png"
                // that resolve relative to this HTML file in the same folder; mstrHTMLBody keeps
                // the full file URLs.
                StreamWriter swOut2 = new StreamWriter(sHTMLFileName);
                swOut2.Write(Strings.Replace(mstrHTMLBody, mstrHTMLTempLocation, ""));
                swOut2.Dispose();
            }

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MsgReader()
        {
            // Fields start null, so mstrTempGuid becomes "" and both locations point at the temp
            // root until TempGuid is set.
            if (string.IsNullOrEmpty(mstrTempGuid))
                mstrTempGuid = "";

            mstrTempLocation = Path.GetTempPath();
            if (string.CompareOrdinal(Strings.Right(mstrTempLocation, 1), @"\") != 0)
                mstrTempLocation += @"\";

            if (!string.IsNullOrEmpty(mstrTempGuid))
                mstrTempLocation = Path.GetTempPath() + mstrTempGuid + @"\";

            if (string.CompareOrdinal(Strings.Mid(mstrTempLocation, 2, 1), ":") == 0)
                mstrHTMLTempLocation = "file://" + Strings.Replace(mstrTempLocation, @"\", "/");
            else
                mstrHTMLTempLocation = "file:///" + Strings.Replace(mstrTempLocation, @"\", "/");
        }

        /// <summary>
        /// Inserts a table of sender, subject, recipient names, sent time and the fixed type
        /// "IPM.Note" into the HTML body. Each value is escaped by ConvertPlaintextToHTML, and the
        /// table sits between "&lt;!-- [[ Fields--&gt;" and "&lt;!-- ]] Fields--&gt;" comments.
        /// </summary>
        private void SetHTMLHeader(iwantedue.OutlookStorage.Message oMsg)
        {
            string sHeading;
            int iBodyStart;


            if (string.CompareOrdinal(mstrHTMLBody, "") == 0)
                return;

            sHeading = "<!-- [[ Fields-->";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n<TABLE border=1 cellspacing=0 cellpadding=2 bgcolor=\"#ffffcc\" bordercolor=\"#eeeecc\" style=\"{margin-top: 2.53mm; margin-bottom: 2.53mm; }\">";
            sHeading = sHeading + "\r\n    <TR>";
            sHeading = sHeading + "\r\n        <TD align=\"right\" valign=\"top\" width=\"20%\"><span style=\"font-size: 8pt; font-family: Tahoma; font-weight: bold; \">Sender: </span></TD>";
            sHeading = sHeading + "\r\n        <TD><!-- field: Sender --><span style=\"font-size: 8pt; font-family: Tahoma; \">" + ConvertPlaintextToHTML(mstrFrom) + "<!-- field: --></span></TD>";
            sHeading = sHeading + "\r\n    </TR>";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n    <TR>";
            sHeading = sHeading + "\r\n        <TD align=\"right\" valign=\"top\" width=\"20%\"><span style=\"font-size: 8pt; font-family: Tahoma; font-weight: bold; \">Subject: </span></TD>";
            sHeading = sHeading + "\r\n        <TD><!-- field: Subject --><span style=\"font-size: 8pt; font-family: Tahoma; \">" + ConvertPlaintextToHTML(mstrSubject) + "<!-- field: --></span></TD>";
            sHeading = sHeading + "\r\n    </TR>";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n    <TR>";
            sHeading = sHeading + "\r\n        <TD align=\"right\" valign=\"top\" width=\"20%\"><span style=\"font-size: 8pt; font-family: Tahoma; font-weight: bold; \">Recipient: </span></TD>";
            sHeading = sHeading + "\r\n        <TD><!-- field: Recipient --><span style=\"font-size: 8pt; font-family: Tahoma; \">";

            // Names are joined with <br>, with none after the last; an empty recipient list leaves
            // the cell empty.
            for (int iPos = 0; iPos <= mstrRecipientNames.Length - 1; iPos++)
            {
                sHeading = sHeading + ConvertPlaintextToHTML(mstrRecipientNames[iPos]);
                if (iPos < mstrRecipientNames.Length - 1)
                    sHeading = sHeading + "<br>";
            }

            sHeading = sHeading + "\r\n        </TD>";
            sHeading = sHeading + "\r\n    </TR>";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n    <TR>";
            sHeading = sHeading + "\r\n        <TD align=\"right\" valign=\"top\" width=\"20%\"><span style=\"font-size: 8pt; font-family: Tahoma; font-weight: bold; \">Sent Date: </span></TD>";
            sHeading = sHeading + "\r\n        <TD><!-- field: Sent Date --><span style=\"font-size: 8pt; font-family: Tahoma; \">" + ConvertPlaintextToHTML(msSent) + "<!-- field: --></span></TD>";
            sHeading = sHeading + "\r\n    </TR>";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n    <TR>";
            sHeading = sHeading + "\r\n        <TD align=\"right\" valign=\"top\" width=\"20%\"><span style=\"font-size: 8pt; font-family: Tahoma; font-weight: bold; \">Type: </span></TD>";
            sHeading = sHeading + "\r\n        <TD><!-- field: Type --><span style=\"font-size: 8pt; font-family: Tahoma; \">" + ConvertPlaintextToHTML("IPM.Note") + "<!-- field: --></span></TD>";
            sHeading = sHeading + "\r\n    </TR>";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n</TABLE>";
            sHeading = sHeading + "\r\n";
            sHeading = sHeading + "\r\n<!-- ]] Fields-->";

            // The table goes right after the ">" that closes the first tag beginning "<BODY",
            // matched ignoring case. Without such a tag, or without a later ">", the body is left
            // unchanged.
            iBodyStart = mstrHTMLBody.IndexOf("<BODY", StringComparison.CurrentCultureIgnoreCase);
            if (iBodyStart >= 0)
            {
                iBodyStart = mstrHTMLBody.IndexOf(">", iBodyStart);
                if (iBodyStart >= 0)
                    mstrHTMLBody = mstrHTMLBody.Insert(iBodyStart + 1, sHeading);
            }
        }

        private string ConvertPlaintextToHTML(string strOrg)
        {
            long lItem;
            // Strings.Len returns 0 for null, so null input yields "".
            long iLen = Strings.Len(strOrg);
            string sChr;
            string strTemp = "";

            // Only ASCII letters, digits, space, CR and LF pass through unchanged. Every other
            // character becomes a numeric entity, e.g. "&" gives "&#38;".
            for (lItem = 1L; lItem <= iLen; lItem++)
            {
                sChr = Strings.Mid(strOrg, (int)lItem, 1);
                if (string.CompareOrdinal(sChr, " ") == 0)
                    strTemp = strTemp + sChr;
                else if (string.CompareOrdinal(sChr, "\n") == 0)
                    strTemp = strTemp + sChr;
                else if (string.CompareOrdinal(sChr, "\r") == 0)
                    strTemp = strTemp + sChr;
                else if (string.CompareOrdinal(sChr, "a") >= 0 & string.CompareOrdinal(sChr, "z") <= 0)
                    strTemp = strTemp + sChr;
                else if (string.CompareOrdinal(sChr, "A") >= 0 & string.CompareOrdinal(sChr, "Z") <= 0)
                    strTemp = strTemp + sChr;
                else if (string.CompareOrdinal(sChr, "0") >= 0 & string.CompareOrdinal(sChr, "9") <= 0)
                    strTemp = strTemp + sChr;
                else
                    strTemp = strTemp + "&#" + Strings.AscW(sChr).ToString() + ";";
            }
            // CRLF is replaced first so that the pair becomes one <br>; lone CR or LF then each
            // become one, so "a\r\nb" gives "a<br>b".
            strTemp = Strings.Replace(strTemp, "\r\n", "<br>");
            strTemp = Strings.Replace(strTemp, "\r", "<br>");
            strTemp = Strings.Replace(strTemp, "\n", "<br>");
            return strTemp;
        }

        /// <summary>
        /// Cuts a string at its first NUL, so "Hi\0xx" gives "Hi". Null, empty input or any
        /// exception gives "", which lets callers treat every result as non-null.
        /// </summary>
        private string RemoveChr0(string strOriginal)
        {
            int iPos;
            try
            {
                if (string.IsNullOrEmpty(strOriginal))
                    return "";

                iPos = strOriginal.IndexOf('\0');
                if (iPos >= 0)
                    return strOriginal.Substring(0, iPos);
                else
                    return strOriginal;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
