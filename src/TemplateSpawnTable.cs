/*
 * Loads wave spawn data from a binary table asset. Each record holds an index, a wave string,
 * fifteen integers e1 to e15 and fifteen strings p1 to p15. The constructor reads the records at
 * once and keeps them in file order in a list and, keyed by index, in a dictionary. Values are
 * buffered as strings and integers are parsed on each get. GetIndex and GetString give zero-based
 * access to the two fifteen-slot groups for positions 0 to 14.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TemplateSpawnTableRecord
{
	//버퍼값.
	private string			s_index;
	private string			s_wave;
	private string			s_e1;
	private string			s_e2;
	private string			s_e3;
	private string			s_e4;
	private string			s_e5;
	private string			s_e6;
	private string			s_e7;
	private string			s_e8;
	private string			s_e9;
	private string			s_e10;
	private string			s_e11;
	private string			s_e12;
	private string			s_e13;
	private string			s_e14;
	private string			s_e15;
	/// <summary>
	/// The p buffers are stored and returned just as they were read, with no parsing.
	/// </summary>
	private string			s_p1;
	private string			s_p2;
	private string			s_p3;
	private string			s_p4;
	private string			s_p5;
	private string			s_p6;
	private string			s_p7;
	private string			s_p8;
	private string			s_p9;
	private string			s_p10;
	private string			s_p11;
	private string			s_p12;
	private string			s_p13;
	private string			s_p14;
	private string			s_p15;

	/// <summary>
	/// With this constructor every buffer stays null: m_index and the e properties throw from
	/// Int32.Parse, while m_wave and the p properties return null.
	/// </summary>
	public TemplateSpawnTableRecord() {}
	/// <summary>
	/// The parameters come in the same order Initialize reads them: all fifteen e values first,
	/// then all fifteen p values.
	/// </summary>
	public TemplateSpawnTableRecord( int index, string wave, int e1, int e2, int e3, int e4, int e5, int e6, int e7, int e8, int e9, int e10, int e11, int e12, int e13, int e14, int e15, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15 )
	{
		m_index = index;
		m_wave = wave;
		m_e1 = e1;
		m_e2 = e2;
		m_e3 = e3;
		m_e4 = e4;
		m_e5 = e5;
		m_e6 = e6;
		m_e7 = e7;
		m_e8 = e8;
		m_e9 = e9;
		m_e10 = e10;
		m_e11 = e11;
		m_e12 = e12;
		m_e13 = e13;
		m_e14 = e14;
		m_e15 = e15;
		m_p1 = p1;
		m_p2 = p2;
		m_p3 = p3;
		m_p4 = p4;
		m_p5 = p5;
		m_p6 = p6;
		m_p7 = p7;
		m_p8 = p8;
		m_p9 = p9;
		m_p10 = p10;
		m_p11 = p11;
		m_p12 = p12;
		m_p13 = p13;
		m_p14 = p14;
		m_p15 = p15;
	}

	/// <summary>
	/// Each get parses the buffer again, so looping over many records and slots repeats the parse
	/// every time.
	/// </summary>
	public int m_index
	{ 
		get	{ return Int32.Parse( s_index ); }
		private set { s_index = value.ToString(); }
	} 
	public string m_wave
	{ 
		get	{ return s_wave; }
		private set { s_wave = value.ToString(); }
	} 
	public int m_e1
	{ 
		get	{ return Int32.Parse( s_e1 ); }
		private set { s_e1 = value.ToString(); }
	} 
	public int m_e2
	{ 
		get	{ return Int32.Parse( s_e2 ); }
		private set { s_e2 = value.ToString(); }
	} 
	public int m_e3
	{ 
		get	{ return Int32.Parse( s_e3 ); }
		private set { s_e3 = value.ToString(); }
	} 
	public int m_e4
	{ 
		get	{ return Int32.Parse( s_e4 ); }
		private set { s_e4 = value.ToString(); }
	} 
	public int m_e5
	{ 
		get	{ return Int32.Parse( s_e5 ); }
		private set { s_e5 = value.ToString(); }
	} 
	public int m_e6
	{ 
		get	{ return Int32.Parse( s_e6 ); }
		private set { s_e6 = value.ToString(); }
	} 
	public int m_e7
	{ 
		get	{ return Int32.Parse( s_e7 ); }
		private set { s_e7 = value.ToString(); }
	} 
	public int m_e8
	{ 
		get	{ return Int32.Parse( s_e8 ); }
		private set { s_e8 = value.ToString(); }
	} 
	public int m_e9
	{ 
		get	{ return Int32.Parse( s_e9 ); }
		private set { s_e9 = value.ToString(); }
	} 
	public int m_e10
	{ 
		get	{ return Int32.Parse( s_e10 ); }
		private set { s_e10 = value.ToString(); }
	} 
	public int m_e11
	{ 
		get	{ return Int32.Parse( s_e11 ); }
		private set { s_e11 = value.ToString(); }
	} 
	public int m_e12
	{ 
		get	{ return Int32.Parse( s_e12 ); }
		private set { s_e12 = value.ToString(); }
	} 
	public int m_e13
	{ 
		get	{ return Int32.Parse( s_e13 ); }
		private set { s_e13 = value.ToString(); }
	} 
	public int m_e14
	{ 
		get	{ return Int32.Parse( s_e14 ); }
		private set { s_e14 = value.ToString(); }
	} 
	public int m_e15
	{ 
		get	{ return Int32.Parse( s_e15 ); }
		private set { s_e15 = value.ToString(); }
	} 
	public string m_p1
	{ 
		get	{ return s_p1; }
		private set { s_p1 = value.ToString(); }
	} 
	public string m_p2
	{ 
		get	{ return s_p2; }
		private set { s_p2 = value.ToString(); }
	} 
	public string m_p3
	{ 
		get	{ return s_p3; }
		private set { s_p3 = value.ToString(); }
	} 
	public string m_p4
	{ 
		get	{ return s_p4; }
		private set { s_p4 = value.ToString(); }
	} 
	public string m_p5
	{ 
		get	{ return s_p5; }
		private set { s_p5 = value.ToString(); }
	} 
	public string m_p6
	{ 
		get	{ return s_p6; }
		private set { s_p6 = value.ToString(); }
	} 
	public string m_p7
	{ 
		get	{ return s_p7; }
		private set { s_p7 = value.ToString(); }
	} 
	public string m_p8
	{ 
		get	{ return s_p8; }
		private set { s_p8 = value.ToString(); }
	} 
	public string m_p9
	{ 
		get	{ return s_p9; }
		private set { s_p9 = value.ToString(); }
	} 
	public string m_p10
	{ 
		get	{ return s_p10; }
		private set { s_p10 = value.ToString(); }
	} 
	public string m_p11
	{ 
		get	{ return s_p11; }
		private set { s_p11 = value.ToString(); }
	} 
	public string m_p12
	{ 
		get	{ return s_p12; }
		private set { s_p12 = value.ToString(); }
	} 
	public string m_p13
	{ 
		get	{ return s_p13; }
		private set { s_p13 = value.ToString(); }
	} 
	public string m_p14
	{ 
		get	{ return s_p14; }
		private set { s_p14 = value.ToString(); }
	} 
	public string m_p15
	{ 
		get	{ return s_p15; }
		private set { s_p15 = value.ToString(); }
	} 

	/// <summary>
	/// Maps a zero-based position to the matching e field: 0 gives m_e1, 7 gives m_e8 and 14 gives
	/// m_e15.
	/// </summary>
	public int GetIndex(int index)
	{
		switch(index)
		{
		case 0:
			return m_e1;
		case 1:
			return m_e2;
		case 2:
			return m_e3;
		case 3:
			return m_e4;
		case 4:
			return m_e5;
		case 5:
			return m_e6;
		case 6:
			return m_e7;
		case 7:
			return m_e8;
		case 8:
			return m_e9;
		case 9:
			return m_e10;
		case 10:
			return m_e11;
		case 11:
			return m_e12;
		case 12:
			return m_e13;
		case 13:
			return m_e14;
		case 14:
			return m_e15;
		}
		// Any other position, such as 15 or a negative number, returns -1, which a caller cannot
		// tell apart from a stored -1.
		return -1;
	}

	/// <summary>
	/// Uses the same positions as GetIndex for the p fields: 0 gives m_p1 and 14 gives m_p15.
	/// </summary>
	public string GetString(int index)
	{
		switch(index)
		{
		case 0:
			return m_p1;
		case 1:
			return m_p2;
		case 2:
			return m_p3;
		case 3:
			return m_p4;
		case 4:
			return m_p5;
		case 5:
			return m_p6;
		case 6:
			return m_p7;
		case 7:
			return m_p8;
		case 8:
			return m_p9;
		case 9:
			return m_p10;
		case 10:
			return m_p11;
		case 11:
			return m_p12;
		case 12:
			return m_p13;
		case 13:
			return m_p14;
		case 14:
			return m_p15;
		}
		// An out-of-range position returns the text "none" rather than null.
		return "none";
	}

}//:~ public class

//=================================================================
//	<<TemplateSpawnTable Class>>
//=================================================================
public class TemplateSpawnTable
{
	//Member variables.
	protected List< TemplateSpawnTableRecord >	m_TemplateSpawnTableRecord	= new List< TemplateSpawnTableRecord >();
	protected Dictionary< int, TemplateSpawnTableRecord >	m_dicTemplateSpawnTableRecord	= new Dictionary< int, TemplateSpawnTableRecord >();

	//Constructors/Destructors
	public TemplateSpawnTable( string In_key )
	{
		// The table loads here at once. Calling Initialize again appends to the same list and
		// throws at the first index already in the dictionary.
		Initialize( In_key ); 

	}

	public void	Initialize( string cryptKey )	
	{
		string filePath = "Tables/TemplateSpawnTable.bytes";
		UnityEngine.TextAsset reTextAsset = SNResources.LoadTextBytes( "Tables/TemplateSpawnTable" );
		MemoryStream memStream = new MemoryStream( reTextAsset.bytes );
		// The asset bytes are copied into a fresh array and stream. The reader decodes
		// little-endian numbers and UTF-8 strings that carry a length prefix.
		byte[] objArr = memStream.ToArray();
		
		using( MemoryStream mStream = new MemoryStream( objArr ) )
		using( BinaryReader reader = new BinaryReader( mStream, System.Text.Encoding.UTF8 ) )
		{
			// A count of zero or less leaves the table empty.
			int	nTotalCount = reader.ReadInt32();
			int index = 0;
			for( int i = 0; i < nTotalCount; ++i )
			{
				// The index is read outside the try, so a file that ends here throws the reader's
				// own end-of-stream error, not the wrapped message.
				index = reader.ReadInt32();
				
				try
				{
					// The read order is the wave string, fifteen Int32 values, then fifteen
					// strings. If every string is one ASCII byte, a record takes 4 + 2 + 60 + 30 =
					// 96 bytes, since each short string has a one-byte length prefix.
					TemplateSpawnTableRecord	record = 
						new TemplateSpawnTableRecord( index
			                                       , reader.ReadString()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       , reader.ReadString()
			                                       );
					m_TemplateSpawnTableRecord.Add( record );
					// A repeated index makes Dictionary.Add throw after the record is already in
					// the list, so the load stops with the table only partly filled.
					m_dicTemplateSpawnTableRecord.Add( index, record );
				}
				catch( Exception )
				{
					// The message holds the asset path, loop position and index just read, so the
					// fourth record with index 12 ends in ":3:12". The original exception is not
					// attached.
					throw new Exception( String.Format( "Expetion at Record : {0}:{1}:{2}", filePath, i, index ) );
				}
				

			}
		}

		memStream = null;
	} //:~ End of Initialize()

	//TemplateSpawnTableRecord 개수를 얻어온다.
	public int	GetTableRecordSize()
	{
		return m_TemplateSpawnTableRecord.Count;
	}//:~ End of GetTableRecordSize()

	//TemplateSpawnTableRecord을 List에서 인덱스로 찾아온다.
	public TemplateSpawnTableRecord	GetTableRecordByIndex( int nIndex )
	{
		// This looks up by position in file order, not by the stored index. With records indexed
		// 10 and 20, position 1 gives the index-20 record, and -1 or 2 give null.
		if( nIndex < 0 || m_TemplateSpawnTableRecord.Count <= nIndex )
		{
			return null;
		}

		return m_TemplateSpawnTableRecord[ nIndex ];
	}//:~ End of GetTableRecordByIndex( int nIndex )

	//TemplateSpawnTableRecord을 Dictionary에서 템플릿ID로 찾아온다.
	public TemplateSpawnTableRecord	GetTableRecordByTempID( int TempID )
	{
		TemplateSpawnTableRecord record = null;
		// This looks up by the record's index field, so in the same table TempID 20 finds that
		// record and TempID 1 gives null.
		if( m_dicTemplateSpawnTableRecord.TryGetValue( TempID, out record ) == true )
		{
			return record;
		}
		return null;
	}//:~ End of GetTableRecordByTempID( int TempID )

} //:~ Class TemplateSpawnTable
