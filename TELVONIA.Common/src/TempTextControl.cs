/*
 * Keeps a static, process-wide undo log of EditRecord entries for a TX Text Control editor. Init
 * must run first: it creates the list and empties the control, and Delete and Add throw on a null
 * list. Delete pastes the clipboard at the end of the document and records where the paste began.
 * Add records an inserted range. Undo pops the newest record; for a Delete record it cuts
 * everything from the recorded start and removes the table or field found there.
 */
using System.Collections.Generic;
using System.Linq;
using TXTextControl;

namespace TELVONIA.Common
{
    public class TempTextControl
    {
        /// <summary>
        /// Shared by every caller; null until Init runs.
        /// </summary>
        public static List<EditRecord> list;//记录编辑操作
        public static void Delete(TextControl textControl, int startIndex, ContentTypeEnum contentType,bool isClearClipboard=true)
        {
            EditRecord record = new EditRecord();
            // Moves the caret to the end of the text so GetItem looks for the field at the
            // document end.
            textControl.Select(textControl.Text.Length, 0);
            ApplicationField field = textControl.ApplicationFields.GetItem();
            if (field != null)
            {
                //如果不加此判断会出现插入表格中文字异常问题
                //原因：插入表格后会自动插入一个空行，在【空行中输入文本】之后又执行一次【回车】就会生成一个空行(而不是正常执行Enter：在当前字段的下方输入字段)
                //空行无法获取Field.Start，此处做异常处理
                if(string.IsNullOrWhiteSpace(field.Text))
                {
                    textControl.ApplicationFields.Remove(field);
                    field = textControl.ApplicationFields.GetItem();
                }
            }
            if (field != null)//章节内容:两行确保当前文本视  (插入图表时无域存在)
            {
                // Places the caret at the field's last position in insert-after mode, so the paste
                // lands after the field's content.
                textControl.InputPosition = new InputPosition(field.Start + field.Length - 1, TextFieldPosition.InsertAfter);
            }
            record.StartIndex = startIndex;
            // Position where pasted content starts. Undo cuts from here to the end, so with 120
            // characters before a 30-character paste it removes positions 120 to 150.
            record.TempStartIndex = textControl.Selection.Start;
            record.EditType = EditTypeEnum.Delete;
            record.ContentType = contentType;
            
            // Images are pasted as an OwnerLink object; anything else is pasted as HTML.
            if (System.Windows.Forms.Clipboard.ContainsImage())
            {
                textControl.Paste(ClipboardFormat.OwnerLink);
            }
            else
            {
                textControl.Paste(ClipboardFormat.Html);
            }

            //用于在进行编辑操作的同时查看工具条状态，不用Clear，Clear后工具条无反应
            if (isClearClipboard)
            {
                System.Windows.Forms.Clipboard.Clear();
            }           
            // Throws NullReferenceException if Init has not created the list.
            list.Add(record);
        }

        /// <summary>
        /// 记录添加操作
        /// </summary>
        /// <param name="startIndex">表格/图表控件每次插入之前，文档的文本长度</param>
        /// <param name="length">文档的--表格/图表控件文本长度</param>
        public static void Add(int startIndex, int length, ContentTypeEnum contentType, string info)
        {
            // Undo only pops Add records; it changes the document only for Delete records.
            EditRecord record = new EditRecord();
            record.StartIndex = startIndex;
            record.Length = length;
            record.ContentType = contentType;
            record.Info = info;
            record.EditType = EditTypeEnum.Add;
            list.Add(record);
        }

        public static EditRecord Undo(TextControl textControl)
        {
            // Undo returns null when the log is missing or empty; otherwise it returns the record
            // it removed.
            EditRecord editRecord = new EditRecord();
            if (list != null && list.Count > 0)
            {
                editRecord = list[list.Count - 1];
                if (editRecord.EditType == EditTypeEnum.Delete)
                {
                    textControl.Focus();
                    textControl.Selection.Start = editRecord.TempStartIndex;
                    textControl.Selection.Length = textControl.Text.Length - editRecord.TempStartIndex;
                    // Cut also places the removed content on the system clipboard, replacing what
                    // was there.
                    textControl.Cut();
                    if (editRecord.ContentType == ContentTypeEnum.Table)
                    {
                        // After the cut, the caret is set one past the start so a table or field
                        // left at the cut point can be found and removed.
                        textControl.Select(editRecord.TempStartIndex + 1, 0);
                        if (textControl.Tables.GetItem() != null)
                        {
                            textControl.Tables.Remove();
                        }
                    }
                    else if (editRecord.ContentType == ContentTypeEnum.Text)
                    {                 
                        textControl.Select(editRecord.TempStartIndex + 1, 0);
                        ApplicationField field = textControl.ApplicationFields.GetItem();
                        if (field != null)
                        {
                            textControl.ApplicationFields.Remove(field);
                        }
                    }

                }
                // The record is popped for both Add and Delete kinds.
                list.RemoveAt(list.Count - 1);
            }
            else
            {
                editRecord = null;
            }

            return editRecord;
        }

        public static void Init(TextControl textControl)
        {
            // Every earlier record is discarded here, so no undo can reach past an Init call.
            list = new List<EditRecord>();
            textControl.Text = "";
            var fields = textControl.ApplicationFields.GetEnumerator();
            while (fields.MoveNext())
            {
                ApplicationField currField = (ApplicationField)fields.Current;
                textControl.ApplicationFields.Remove(currField);
            }
        }

        public TempTextControl()
        {
        }
    }
}
