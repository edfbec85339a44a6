using System;

namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents an enum of all possible profit control types.
	/// </summary>
	public enum ProfitControlType
	{
		/// <summary>
		/// Textbox
		/// </summary>
		Textbox = 1,

		/// <summary>
		///  Checkbox
		/// </summary>
		Checkbox = 2,

		/// <summary>
		///  Combobox
		/// </summary>
		Combobox = 3,

		/// <summary>
		///  Datebox
		/// </summary>
		Datebox = 4,

		/// <summary>
		///  Searchbox
		/// </summary>
		Searchbox = 5,

		/// <summary>
		///  Memobox
		/// </summary>
		Memobox = 6,

		/// <summary>
		/// Time
		/// </summary>
		Time = 7,

		/// <summary>
		///  DateTime
		/// </summary>
		DateTime = 8,

		/// <summary>
		/// Currency
		/// </summary>
		Currency = 9,

		/// <summary>
		/// Email
		/// </summary>
		Email = 10,

		/// <summary>
		///  Url
		/// </summary>
		Url = 11,

		/// <summary>
		///  Specification
		/// </summary>
		Specification = 12,

		/// <summary>
		///  Image
		/// </summary>
		Image = 13,

		/// <summary>
		///  TimeSpan
		/// </summary>
		TimeSpan = 14,

		/// <summary>
		///  Password
		/// </summary>
		Password = 15,

		/// <summary>
		///  Phone
		/// </summary>
		Phone = 16,

		/// <summary>
		///  File
		/// </summary>
		File = 17,

		/// <summary>
		///  ImageFile
		/// </summary>
		ImageFile = 18,

		/// <summary>
		///  Color
		/// </summary>
		Color = 19,

		/// <summary>
		///  Gradient
		/// </summary>
		Gradient = 20,

		/// <summary>
		///  Radio
		/// </summary>
		Radio = 21,

		/// <summary>
		///  MaskMetAantalUnit
		/// </summary>
		MaskMetAantalUnit = 22,

		/// <summary>
		///  DateTimeSpinner
		/// </summary>
		DateTimeSpinner = 23,

		/// <summary>
		///  TimeSpinner
		/// </summary>
		TimeSpinner = 24
	}
}
