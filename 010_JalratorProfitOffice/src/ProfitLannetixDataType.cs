using System;

namespace Jalrator.Profit.Office
{
	/// <summary>
	/// Represents all the possible data types for SYN_LANNETIX_DEF.
	/// </summary>
	public enum ProfitLannetixDataType
	{
		/// <summary>
		/// Corresponds to a VARBINARY(MAX/1000) database column.
		/// </summary>
		Binary = 4,

		/// <summary>
		/// Corresponds to a VARBINARY(MAX) database column.
		/// </summary>
		BinaryMax = 19,

		/// <summary>
		/// Corresponds to a BIT database column.
		/// </summary>
		Boolean = 1,

		/// <summary>
		/// Corresponds to a CHAR database column.
		/// </summary>
		Char = 2,

		/// <summary>
		/// Corresponds to a MONEY database column.
		/// </summary>
		Currency = 16,

		/// <summary>
		/// Corresponds to a DATETIME/SMALLDATETIME database column.
		/// </summary>
		DateTime = 8,

		/// <summary>
		/// Corresponds to a FLOAT database column.
		/// </summary>
		Float = 9,

		/// <summary>
		/// Corresponds to a UNIQUEIDENTIFIER database column.
		/// </summary>
		Guid = 17,

		/// <summary>
		/// Corresponds to an IMAGE database column.
		/// </summary>
		Image = 18,

		/// <summary>
		/// Corresponds to an INT database column.
		/// </summary>
		Int = 3,

		/// <summary>
		/// Corresponds to an INT IDENTITY database column.
		/// </summary>
		IntIdentity = 15,

		/// <summary>
		/// Corresponds to a MONEY database column.
		/// </summary>
		Money = 11,

		/// <summary>
		/// Corresponds to a NUMERIC database column.
		/// </summary>
		Numeric = 12,

		/// <summary>
		/// Corresponds to a REAL database column.
		/// </summary>
		Real = 13,

		/// <summary>
		/// Corresponds to a SMALLINT database column.
		/// </summary>
		SmallInt = 7,

		/// <summary>
		/// Corresponds to a NTEXT database column.
		/// </summary>
		Text = 14,

		/// <summary>
		/// Corresponds to a TINYINT database column.
		/// </summary>
		TinyInt = 6,

		/// <summary>
		/// Corresponds to a VARBINARY(MAX/1000) database column.
		/// </summary>
		VarBinary = 5,

		/// <summary>
		/// Corresponds to a VARCHAR(MAX) database column.
		/// </summary>
		VarChar = 10,

        /// <summary>
        /// Corresponds to a XML database column.
        /// </summary>
        XML = 20,
        
        /// <summary>
        /// Corresponds to a NVARCHAR database column.
        /// </summary>
        NVarChar = 21,

        /// <summary>
        /// Corresponds to a NTEXT database column.
        /// </summary>
        NText = 22,

        /// <summary>
        /// Amount (data type name used by the analysis service).
        /// </summary>
        Amount = 23,

        /// <summary>
        /// TimeSpan (data type name used by the analysis service).
        /// </summary>
        TimeSpan = 24,

        /// <summary>
        /// SepaPercentage (data type name used by the analysis service).
        /// </summary>
        SepaPercentage = 25,

        /// <summary>
        /// LongInt (data type name used by the analysis service).
        /// </summary>
        LongInt = 26,

        /// <summary>
        /// Double (data type name used by the analysis service).
        /// </summary>
        Double = 27,

        /// <summary>
        /// SetNumber (data type name used by the analysis service).
        /// </summary>
        SetNumber = 28,

        /// <summary>
        /// Date (data type name used by the analysis service).
        /// </summary>
        Date = 29,

        /// <summary>
        /// Time (data type name used by the analysis service).
        /// </summary>
        Time = 30,

        /// <summary>
        /// Blob (data type name used by the analysis service).
        /// </summary>
        Blob = 31,

        /// <summary>
        /// XmlHandle (data type name used by the analysis service).
        /// </summary>
        XmlHandle = 32,

        /// <summary>
        /// Short (data type name used by the analysis service).
        /// </summary>
        Short = 33,

        /// <summary>
        /// Bool (data type name used by the analysis service).
        /// </summary>
        Bool = 34,

        /// <summary>
        /// IbanNr (data type name used by the analysis service).
        /// </summary>
        IbanNr = 35
    }
}
