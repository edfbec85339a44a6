using System;
using System.Runtime.InteropServices;

namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents a dictionary file for storing strings.
	/// </summary>
	[Guid("12FDE382-BC89-4844-9567-37B93FA0D10E")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface _DictionaryFile
	{
		/// <summary>
		/// Adds the specified value for the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		[DispId(1)]
		void Add(string key, object value);

		/// <summary>
		/// Removes the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		[DispId(2)]
		void Remove(string key);

		/// <summary>
		/// Determines whether the specified key contains key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns><pre>true</pre> if the specified key contains key; otherwise, <pre>false</pre>.</returns>
		[DispId(3)]
		bool ContainsKey(string key);

		/// <summary>
		/// Tries to get a value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		/// <returns><pre>true</pre> if the specified key contains key; otherwise, <pre>false</pre>.</returns>
		[DispId(4)]
		bool TryGetValue(string key, out object value);

		/// <summary>
		/// Clears this instance of all entries.
		/// </summary>
		[DispId(5)]
		void Clear();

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
		[DispId(7)]
		void Save(string filePath);

		/// <summary>
		/// Gets the value for the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>The value of the key.</returns>
		// ReSharper disable once InconsistentNaming
		[DispId(8)]
		object GetValue(string key);

		/// <summary>
		/// Sets the value for the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		// ReSharper disable once InconsistentNaming
		[DispId(9)]
		void SetValue(string key, object value);

        /// <summary>
        /// Imports dictionary data as a byte array.
        /// </summary>
        /// <param name="data">The data.</param>
        [DispId(10)]
        void ImportData(ref byte[] data);

        /// <summary>
        /// Exports dictionary data as a byte array.
        /// </summary>
        [DispId(11)]
        byte[] ExportData();

        /// <summary>
        /// Tries to load content from a specified file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        [DispId(12)]
        bool TryLoad(string filePath);
    }
}
