/*
 * Loads character stats from a binary table asset, which the constructor reads at once. Records
 * are kept in file order in a list and, keyed by each record's index field, in a dictionary. A
 * record stores every value as a string: it converts on set and parses the string back on each
 * get.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TemplateCharacterTableRecord
{
	//버퍼값.
	private string			s_index;
	private string			s_obj_name;
	private string			s_score;
	private string			s_HP;
	private string			s_att;
	private string			s_speed;
	private string			s_skill;
	private string			s_demage;

	/// <summary>
	/// With this constructor every buffer stays null, so reading any int or bool property throws
	/// from Parse.
	/// </summary>
	public TemplateCharacterTableRecord() {}
	public TemplateCharacterTableRecord( int index, string obj_name, int score, int HP, int att, int speed, bool skill, int demage )
	{
		m_index = index;
		m_obj_name = obj_name;
		m_score = score;
		m_HP = HP;
		m_att = att;
		m_speed = speed;
		m_skill = skill;
		m_demage = demage;
	}

	public int m_index
	{ 
		get	{ return Int32.Parse( s_index ); }
		private set { s_index = value.ToString(); }
	} 
	public string m_obj_name
	{ 
		get	{ return s_obj_name; }
		private set { s_obj_name = value.ToString(); }
	} 
	public int m_score
	{ 
		get	{ return Int32.Parse( s_score ); }
		private set { s_score = value.ToString(); }
	} 
	public int m_HP
	{ 
		get	{ return Int32.Parse( s_HP ); }
		private set { s_HP = value.ToString(); }
	} 
	public int m_att
	{ 
		get	{ return Int32.Parse( s_att ); }
		private set { s_att = value.ToString(); }
	} 
	public int m_speed
	{ 
		get	{ return Int32.Parse( s_speed ); }
		private set { s_speed = value.ToString(); }
	} 
	public bool m_skill
	{ 
		get	{ return Boolean.Parse( s_skill ); }
		private set { s_skill = value.ToString(); }
	} 
	public int m_demage
	{ 
		get	{ return Int32.Parse( s_demage ); }
		private set { s_demage = value.ToString(); }
	} 

}//:~ public class

//=================================================================
//	<<TemplateCharacterTable Class>>
//=================================================================
public class TemplateCharacterTable
{
	//Member variables.
	protected List< TemplateCharacterTableRecord >	m_TemplateCharacterTableRecord	= new List< TemplateCharacterTableRecord >();
	protected Dictionary< int, TemplateCharacterTableRecord >	m_dicTemplateCharacterTableRecord	= new Dictionary< int, TemplateCharacterTableRecord >();

	//Constructors/Destructors
	public TemplateCharacterTable( string In_key )
	{
		Initialize( In_key ); 

	}

	public void	Initialize( string cryptKey )	
	{
		string filePath = "Tables/TemplateCharacterTable.bytes";
		UnityEngine.TextAsset reTextAsset = SNResources.LoadTextBytes( "Tables/TemplateCharacterTable" );
		// The asset bytes are copied into a fresh array and stream. The reader decodes
		// little-endian numbers and UTF-8 strings that carry a length prefix.
		MemoryStream memStream = new MemoryStream( reTextAsset.bytes );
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
					// Each record's fields follow in this order: name, score, HP, att, speed, a
					// one-byte bool, demage. With a one-byte name, a record takes 27 bytes
					// including its 4-byte index.
					TemplateCharacterTableRecord	record = 
						new TemplateCharacterTableRecord( index
			                                       , reader.ReadString()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadInt32()
			                                       , reader.ReadBoolean()
			                                       , reader.ReadInt32()
			                                       );
					m_TemplateCharacterTableRecord.Add( record );
					// A repeated index makes Dictionary.Add throw after the record is already in
					// the list. The catch then rethrows with the file path, loop position and
					// index, and drops the original exception.
					m_dicTemplateCharacterTableRecord.Add( index, record );
				}
				catch( Exception )
				{
					throw new Exception( String.Format( "Expetion at Record : {0}:{1}:{2}", filePath, i, index ) );
				}
				

			}
		}

		memStream = null;
	} //:~ End of Initialize()

	//TemplateCharacterTableRecord 개수를 얻어온다.
	public int	GetTableRecordSize()
	{
		return m_TemplateCharacterTableRecord.Count;
	}//:~ End of GetTableRecordSize()

	//TemplateCharacterTableRecord을 List에서 인덱스로 찾아온다.
	public TemplateCharacterTableRecord	GetTableRecordByIndex( int nIndex )
	{
		// This looks up by position in file order, not by the stored index. With records indexed
		// 10 and 20, position 1 gives the index-20 record, and -1 or 2 give null.
		if( nIndex < 0 || m_TemplateCharacterTableRecord.Count <= nIndex )
		{
			return null;
		}

		return m_TemplateCharacterTableRecord[ nIndex ];
	}//:~ End of GetTableRecordByIndex( int nIndex )

	//TemplateCharacterTableRecord을 Dictionary에서 템플릿ID로 찾아온다.
	public TemplateCharacterTableRecord	GetTableRecordByTempID( int TempID )
	{
		TemplateCharacterTableRecord record = null;
		// This looks up by the record's index field, so in the same table TempID 20 finds that
		// record and TempID 1 gives null.
		if( m_dicTemplateCharacterTableRecord.TryGetValue( TempID, out record ) == true )
		{
			return record;
		}
		return null;
	}//:~ End of GetTableRecordByTempID( int TempID )

} //:~ Class TemplateCharacterTable
