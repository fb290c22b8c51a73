/*
 * Reads string items from an XML file into a DataSet, returns them by section and item name, and
 * writes them back out. LoadData must succeed first; until then GetItem returns null and SaveData
 * returns false. The last path used is remembered, so the parameterless SaveData overwrites it. A
 * second DataSet is saved by private helpers with its schema inside the same file.
 */
#region [ Using Directives ]

using System;
using System.Data;
using System.Windows.Forms;

#endregion

public class CLangController
{
	#region [ Contructors ]

	public CLangController() { mIsInitialized = false; }

	#endregion

	#region [ Public Functions ]

	public bool
	LoadData( string	in_langFile )
	{
		//////////////////////////////////////
		////		(FILE LOAD)				////
		//////////////////////////////////////
		if(	(in_langFile != null) &&
			(in_langFile != String.Empty) )
		{
			// One table a section, one row, one column an item key.
			mDataContainer = new DataSet();
			// The new DataSet replaces any earlier one, so items from a previous file are
			// discarded.
			mDataContainer.ReadXml( in_langFile );
			mDataFilename = in_langFile;
			mIsInitialized = true;
			return true;
		}
		else
			return false;
	}

	public string
	GetItem( string	in_section, string	in_item )
	{
		//////////////////////////////////////
		////	(CALL VALIDITY CHECK)		////
		//////////////////////////////////////
		if( !mIsInitialized )
			return null;

		// Only row 0 of the section's table is read, even if the table has more rows.
		return (string)mDataContainer.Tables[ in_section ].Rows[ 0 ][ in_item ];
	}

	public bool
	SaveData( string	in_langFile )
	{
		//////////////////////////////////////
		////	(CALL VALIDITY CHECK)		////
		//////////////////////////////////////
		if( !mIsInitialized )
			return false;

		//////////////////////////////////////
		////		(FILE SAVE)				////
		//////////////////////////////////////
		if(	(in_langFile != null) &&
			(in_langFile != String.Empty) )
		{
			mDataFilename = in_langFile;
			// The schema goes to a fixed file in the startup folder, not next to the data path.
			mDataContainer.WriteXmlSchema( Application.StartupPath + "\\default.schema" );
			mDataContainer.WriteXml( mDataFilename );
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Uses the path from the last load or save.
	/// </summary>
	public bool
	SaveData()
	{ return SaveData( mDataFilename ); }

	public void
	Dispose()
	{
		GC.SuppressFinalize( this );
	}

	#endregion

	#region [ Member Variables ]

	DataSet	mDataContainer = null;

	string	mDataFilename = null;

	DataSet	mListContainer = null;

	string	mListFilename = null;

	bool	mIsInitialized = false;

	#endregion

	#region [ Save Functions ]

	bool SaveList( string in_listFile )
	{
		if(	(in_listFile != null) &&
			(in_listFile != String.Empty) ) {

			mListFilename = in_listFile;
			// WriteSchema puts the schema inside the same file, unlike SaveData's separate schema
			// file.
			mListContainer.WriteXml( in_listFile, XmlWriteMode.WriteSchema );

			return true;
		}

		return false;
	}

	bool SaveList()
	{
		// Returns false until a list path has been stored by the other overload.
		if(	(mListFilename != null) &&
			(mListFilename != String.Empty) ) {

			mListContainer.WriteXml( mListFilename, XmlWriteMode.WriteSchema );

			return true;
		}

		return false;
	}

	#endregion
}
