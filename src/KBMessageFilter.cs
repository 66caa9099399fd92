using System;
using System.Windows.Forms;

namespace Geoids
{
	/// <summary>
	/// Set handler for keyboard messages. 
	/// It is intended to virtual of form event KeyDown. 
	/// </summary>	
	public class KBMessageFilter:IMessageFilter
	{
		//Message variables
		const int WM_KEYDOWN = 0x0100;//Keys down
		const int WM_KEYUP = 0x0101;//Keys up
		const int WM_SYSKEYDOWN = 0x0104;//System keys down
		const int WM_SYSKEYUP = 0x0105; //System keys up
		const int WM_NCPAINT = 0x0088; //Select painting
		Form form;
		bool sysPressed,mouseDown;
		public KBMessageFilter(Form form)
		{
			this.form = form;
		}

		public bool SysPressed
		{
			get {return sysPressed;}
			set {sysPressed = value;}
		}
		
		public bool MouseDown
		{
			get {return mouseDown;}
			set {mouseDown = value;}
		}
		
		#region IMessageFilter Members

		/// <summary>
		/// Returning true swallows the message. While the mouse is held, Alt and Ctrl messages are
		/// swallowed so the drag is not broken.
		/// </summary>
		public bool PreFilterMessage(ref Message msg)
		{
			
			//draws a border for selection
			if(((MainForm)form).SelectionIntoPicture != null)
			{

				// Only messages for the form or one of its child controls are handled.
				if((msg.Msg == WM_SYSKEYDOWN) && !sysPressed && 
					(msg.HWnd == 
					form.Handle || form.Contains(System.Windows.Forms.Control.FromHandle(msg.HWnd))))
				{
					if(mouseDown)
						return true;
					
					((MainForm)form).Refresh();
					((MainForm)form).SelectionIntoPicture.Deactivated = true;
					sysPressed = true;
					return false;
				}
			}			
			//deactivates a border of selection
			if(((MainForm)form).SelectionIntoPicture != null)

			{

				if(msg.Msg == WM_SYSKEYUP && (sysPressed) &&  
					(msg.HWnd == 
					form.Handle || form.Contains(System.Windows.Forms.Control.FromHandle(msg.HWnd))))
				{
					if(mouseDown)
						return true;
					return false;
				}
			}
			//undraws a border of selection
			if(msg.Msg == WM_KEYDOWN)
			{
				if((msg.WParam == (IntPtr)0x11 ||//Control 
					msg.WParam == (IntPtr)0x12)&& //Alt
					(mouseDown))
					return true;
				if((msg.WParam == (IntPtr)0x11 ||//Control 
					msg.WParam == (IntPtr)0x12)&& 
					(msg.HWnd == 
					form.Handle || form.Contains(System.Windows.Forms.Control.FromHandle(msg.HWnd))))
					if(sysPressed)
					{
					
						((MainForm)form).SelectionIntoPicture.Deactivated = true;
						((MainForm)form).Refresh();
						sysPressed = false;
						return true;
					}
			}	
			//click on frame
			if(msg.Msg == WM_NCPAINT || //Drawing selection
				(msg.Msg == WM_KEYUP && 
				(msg.WParam == (IntPtr)0x11 || msg.WParam == (IntPtr)0x12)) || //Control, Alt
				(msg.Msg == WM_KEYDOWN && msg.WParam == (IntPtr)0x9))//Tab
			{
				if(((MainForm)form).SelectionIntoPicture != null && (msg.HWnd == 
					form.Handle || form.Contains(System.Windows.Forms.Control.FromHandle(msg.HWnd))))
				{
					if(mouseDown)
						return true;
					((MainForm)form).SelectionIntoPicture.Deactivated = true;
					((MainForm)form).Refresh();
					return true;
				}
			}	

			return false;
		}
		
		#endregion
	}
}
