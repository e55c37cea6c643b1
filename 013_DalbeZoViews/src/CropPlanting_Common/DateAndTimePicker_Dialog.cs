/*
 * Shows a stored time as a date picker and a time picker, both in the given zone. SelectedDate
 * combines them and converts back to UTC.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	/// <summary>
	/// Picks a date and a time of day. SetDate takes a stored (UTC) value and the time zone to show
	/// it in; SelectedDate hands the chosen value back in UTC, as the callers store it.
	/// </summary>
	public class DateAndTimePicker_Dialog : Form
	{
		private TimeZoneInfo _timeZone = TimeZoneInfo.Local;
		private DateTimePicker dateTimePickerDate;
		private DateTimePicker dateTimePickerTime;
		private Button buttonOK;
		private Button buttonCancel;

		public DateAndTimePicker_Dialog()
		{
			StartPosition = FormStartPosition.CenterParent;
			InitializeComponent();
		}

		public void SetDate(DateTime date, TimeZoneInfo timeZone)
		{
			// A null zone falls back to local time.
			_timeZone = timeZone ?? TimeZoneInfo.Local;
			// Values read back from the database carry no kind; they are UTC.
			DateTime utc = date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : DateTime.SpecifyKind(date, DateTimeKind.Utc);
			DateTime shown = TimeZoneInfo.ConvertTimeFromUtc(utc, _timeZone);
			// A value outside the picker's range, such as DateTime.MinValue, shows the current
			// time instead of throwing.
			if (shown < dateTimePickerDate.MinDate || shown > dateTimePickerDate.MaxDate)
			{
				shown = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _timeZone);
			}
			dateTimePickerDate.Value = shown.Date;
			dateTimePickerTime.Value = shown;
		}

		public DateTime SelectedDate
		{
			get
			{
				// The Unspecified kind makes ConvertTimeToUtc read the value as a time in
				// _timeZone. A Local kind would throw unless that zone is the local one.
				DateTime picked = DateTime.SpecifyKind(dateTimePickerDate.Value.Date + dateTimePickerTime.Value.TimeOfDay, DateTimeKind.Unspecified);
				return TimeZoneInfo.ConvertTimeToUtc(picked, _timeZone);
			}
		}

		private void InitializeComponent()
		{
			dateTimePickerDate = new DateTimePicker();
			dateTimePickerTime = new DateTimePicker();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();
			// 
			// dateTimePickerDate
			// 
			dateTimePickerDate.Format = DateTimePickerFormat.Long;
			dateTimePickerDate.Location = new Point(12, 12);
			dateTimePickerDate.Name = "dateTimePickerDate";
			dateTimePickerDate.Size = new Size(200, 20);
			dateTimePickerDate.TabIndex = 0;
			// 
			// dateTimePickerTime
			// 
			dateTimePickerTime.Format = DateTimePickerFormat.Time;
			dateTimePickerTime.ShowUpDown = true;
			dateTimePickerTime.Location = new Point(218, 12);
			dateTimePickerTime.Name = "dateTimePickerTime";
			dateTimePickerTime.Size = new Size(100, 20);
			dateTimePickerTime.TabIndex = 1;
			// 
			// buttonOK
			// 
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(162, 48);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(75, 30);
			buttonOK.TabIndex = 2;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(243, 48);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 30);
			buttonCancel.TabIndex = 3;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// DateAndTimePicker_Dialog
			// 
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(330, 90);
			Controls.Add(dateTimePickerDate);
			Controls.Add(dateTimePickerTime);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DateAndTimePicker_Dialog";
			Text = "Date and Time";
			ResumeLayout(false);
		}
	}
}
