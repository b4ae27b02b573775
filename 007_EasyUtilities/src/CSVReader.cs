using System;
using System.IO;
using System.Collections.Generic;

namespace Easy.Utilities
{
	public class CSVReader
	{
		// members

		private string 	_sFilePathCsv;
		private StreamReader reader;
		private string	_sDelimiter 					= ";";
		
		private List<List<string>> _llsCsvData 	= new List<List<string>>();
		private int _iColumnCount 		 				= 0;
		private int _iRowCount 			 					= 0;
		
		//Cstr
		public CSVReader( string sFilePathCsv )
		{
			_sFilePathCsv = sFilePathCsv;
		}

        public CSVReader()
        {

        }
        
		public void SetContent( string sCSVContent )
		{
		    _llsCsvData.Clear();
		    string[] saRows  = sCSVContent.Split('\n');
            List<string> slist = GetStringList(saRows);
            SetCSVDataWP7(slist);
		}

        private List<string> GetStringList(string[] sa)
        {
            List<string> sl = new List<string>();

            foreach (String s in sa)
            {
                sl.Add(s);
            }
            return sl;
        }

		//Properties
		public string Delimiter
		{
			get { return _sDelimiter; }
			set { _sDelimiter = value; }
		}
		
		public int ColumnCount
		{
			get { return _iColumnCount; }
			set { _iColumnCount = value; }
		}
		
		public int RowCount
		{
			get { return _iRowCount; }
			set { _iRowCount = value; }
		}
		
		//Methods
		public bool ReadAllData()
		{
			//delete current content
			for( int i = 0; i < _llsCsvData.Count; ++i )
			{
				_llsCsvData[i].Clear();
			}
			_llsCsvData.Clear();
			
			if( !File.Exists( _sFilePathCsv ) ) return false;
            FileStream fileStream = new FileStream(_sFilePathCsv, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            reader = new StreamReader(fileStream);
			List<string> sLineElements;
				// Read data lines until EOF
				while ( ( sLineElements = GetCSVLine() ) != null )
				{
					// Add string array to _llsCsvData list.
					_llsCsvData.Add( new List<string>() );
					foreach( string sElement in sLineElements )
					{
						_llsCsvData[ _llsCsvData.Count - 1 ].Add( sElement );
					}
				}
			reader.Close();
			//Set column and row count!
			_iColumnCount = GetColumnCount();
			_iRowCount 		= GetRowCount();
			return true;
		}

        private void SetCSVDataWP7(List<string> lsRows)
        {
            List<string> lineElementList;

            foreach (string row in lsRows)
            {
                ParseCSVFields(row, out lineElementList);
                //Add current line
                _llsCsvData.Add(new List<string>());
                //Store column data
                foreach (string sElement in lineElementList)
                {
                    _llsCsvData[_llsCsvData.Count - 1].Add(sElement);
                }
            }
            //Set Column and row count
            _iColumnCount = GetColumnCount();
            _iRowCount = GetRowCount();
        }
        
//PRIVATE
		//Help methods
		
		//GetRowCount
		private int GetRowCount()
		{
			return _llsCsvData.Count;
		}
		//GetColumnCount
		private int GetColumnCount()
		{
			if( _llsCsvData.Count < 1 )	return 0;
			else                      return _llsCsvData[0].Count;
		}
		//GetLine: helpmethod for ReadAllData, one line contains one set off comma seperated values
		private List<string> GetCSVLine()
		{
			//Read one line from reader
			string line = reader.ReadLine();
			
			List<string> lineElementList = new List<string>();
			
			//is line null
			if( line == null ) return null;
			
			//if line is empty return empty string array
			if( line.Length == 0 ) return lineElementList;
			
			//generate current line element array
			ParseCSVFields( line, out lineElementList);
			
			return lineElementList;
		}
		
		//ParseCSVFields
		private void ParseCSVFields(string sData, out List<string> lsData)
		{
            int i = -1;
			lsData = new List<string>();
			while ( i < sData.Length ) lsData.Add ( ParseCSVField( sData, ref i ) );
		}
		
		//ParseCSVField
		private string ParseCSVField(string data, ref int startSeparatorPosition)
		{
			//Check if data string is finished
			if(startSeparatorPosition == data.Length-1) {startSeparatorPosition++;return "";}
			
			//Move one step forward, now data is read
			int fromPos = startSeparatorPosition + 1;
			//Check what type of data begins
			
			//Is it begining with  DOUBLE QUOTE
			if(data[fromPos] == '"')
			{
				//Is DOUBLE quote last character
				if(fromPos==data.Length-1)
				{
					startSeparatorPosition = fromPos + 1;return "\"";
				}
				//Find ending double quote
				int nextQuote = FindSingleQuote(data, fromPos+1);
				string retVal = data.Substring(fromPos+1, nextQuote-fromPos-1).Replace("\"\"", "\"");
				startSeparatorPosition = nextQuote+1;
				return retVal;
			}
			//What type of line element is next SEPERATOR or UNCLOSED string?
			int nextPos=data.IndexOf(_sDelimiter, fromPos);//Find next delimiter
			if(nextPos==-1)
			{
				startSeparatorPosition = data.Length;
				return data.Substring(fromPos);
			}
			else
			{
				startSeparatorPosition = nextPos;
				return data.Substring(fromPos, nextPos-fromPos);
			}
		}
			
		//FindSingleQuote: help method
		private int FindSingleQuote(string data, int startFrom)
		{
			int i = startFrom-1;
			while(++i<data.Length)
			{
				if(data[i]=='"')
				{
					if(i < data.Length-1 && data[i+1]=='"')
					{
						i++;
					}
					else return i;
				}
			}
			return i;
		}
		
		//GetColumn: helpmethod GetColumnName()
		public int GetColumn( string sColumnName )
		{
			if( _llsCsvData.Count < 1 ) return -1;
			for( int i = 0; i < _llsCsvData[0].Count; ++i )
			{
				if( !_llsCsvData[0][i].Equals( sColumnName ) ) continue;
				return i;
			}
			return -1;
		}
		
		public bool GetColumn( string sColumn, out List<string> lsColumn )
		{
			lsColumn = null;
			int iColumnID = GetColumn( sColumn );
			if( iColumnID == -1 ) return false;
			GetColumn( iColumnID, out lsColumn );
			return true;
		}
		public void GetColumn( int iColumn, out List<string> lsColumn )
		{
			lsColumn = new List<string>();
			for( int i = 0; i < _llsCsvData.Count; ++i )
			{
				if( iColumn >= _llsCsvData[i].Count)
				{
					lsColumn.Add( string.Empty );
				}
				else
					lsColumn.Add( _llsCsvData[i][iColumn]);
			}
		}
		public bool GetRow( int iRow, out List<string> lsRow )
		{
			lsRow = new List<string>();
			if( iRow >= _llsCsvData.Count ) return false;
			lsRow.AddRange( _llsCsvData[ iRow ] );
			return true;
		}
		
		//GetCellContent
		public string GetCell( int iRow, int iColumn )
		{
			List<string> lsRow;
			if( iRow < 0 || iColumn < 0 ) return "";
			GetRow( iRow, out lsRow );
			if( iColumn >= lsRow.Count ) return "";
			return lsRow[ iColumn ];
		}
	}
}
