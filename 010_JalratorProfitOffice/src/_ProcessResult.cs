using System;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents the result of a process and adds capability for transferring this state to Office.
	/// </summary>
	[Guid("02631b47-6669-4ac7-9676-e643ddef82d1")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface _ProcessResult
	{
		/// <summary>
		/// Gets or sets a value indicating whether the process was successful.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if successful; otherwise, <see langword="false"/>
		/// </value>
		[DispId(3)]
		bool Success { get; set; }

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		/// <value>
		/// The error message.
		/// </value>
		[DispId(2)]
		string ErrorMessage { get; set; }

		/// <summary>
		/// Gets or sets the error detail.
		/// </summary>
		/// <value>
		/// The error detail.
		/// </value>
		[DispId(1)]
		string ErrorDetail { get; set; }

		/// <summary>
		/// Exports this instance's settings to a string that can be transported to a COM client.
		/// </summary>
		[DispId(4)]
		string Export();

        /// <summary>
		/// Import this instance's settings from a string that has been transported from a COM client.
		/// </summary>
		/// <param name="data">The data.</param>
		[DispId(5)]
		void Import(string data);

        /// <summary>
        /// Loads from the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        [DispId(6)]
        void Load(string filePath);

        /// <summary>
        /// Saves to the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        [DispId(8)]
        void Save(string filePath);

        /// <summary>
        /// Tries to load content from a specified file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        [DispId(7)]
        bool TryLoad(string filePath);
	}
}
