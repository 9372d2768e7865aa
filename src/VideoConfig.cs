/*
 * Reads video settings from a gb2312 text file. The first line is skipped, and every other
 * non-empty line is split on commas into version, country and game model; each line overwrites the
 * one before, so the final line wins. SetCurrentChannel then picks one of four robot-id-to-channel
 * tables by country and model and stores it in current_channel. LoadConfig has to run first for
 * the file's values to count; on a new instance all three fields are 0, which selects
 * ChinaOffical.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;


public class VideoConfig
{
	
	private static VideoConfig instance;

	public int video_version;

	public int video_country;

	public int video_game_model;
	
	/// <summary>
	/// Null until SetCurrentChannel runs. After that it refers to one of the shared static tables,
	/// not a copy, so changes made through it also change VideoRobotIDChannel.
	/// </summary>
	public Dictionary<int, int> current_channel;
	
	
	public VideoConfig()
	{
	}

	public static VideoConfig Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new VideoConfig();
			}
			return instance;
		}
	}
	
	public void LoadConfig(string csvpath)
	{
		if (!File.Exists(csvpath))
		{
			throw new Exception("BuffConfigPath is Invalid");
		}
		//加载配置文件
		string allText = File.ReadAllText(csvpath, Encoding.GetEncoding("gb2312"));
		StringReader reader = new StringReader(allText);
       
		// Discards the header row before data rows are read.
		reader.ReadLine();
		string tempStr = string.Empty;
		while ((tempStr = reader.ReadLine()) != null)
		{
			if (tempStr == string.Empty)
				continue;

			string[] strPropertys = tempStr.Split(new char[] { ',' });
			Parse_Config(strPropertys);
		}
	
	}
	
	/// <summary>
	/// Each field is parsed on its own and falls back when it is missing or not an integer. For
	/// example, the line "2,1" gives version 2, country 1 and, with no third column, model 0.
	/// Version falls back to 1 and the other two fields to 0.
	/// </summary>
	private void Parse_Config(string[] strPropertys)
	{
		try
		{
			video_version = int.Parse(strPropertys[0]);
		}
		catch (Exception)
		{
			video_version = 1;
		}
		try
		{
			video_country = int.Parse(strPropertys[1]);
		}
		catch (Exception)
		{
			video_country = 0;
		}
		

		try
		{
			video_game_model = int.Parse(strPropertys[2]);
		}
		catch (Exception)
		{
			video_game_model = 0;
		}
	}
	
	/// <summary>
	/// Country 0 or 1 chooses the China or Japan pair of tables. Within the pair, model 0 chooses
	/// the official table and any other model value the unofficial one, so country 1 with model 1
	/// gives JapanInoffical.
	/// </summary>
	public void SetCurrentChannel()
	{
		if (video_country == (int)VideoConfigCountry.ChinaAndOther)
		{
			
			if (video_game_model == (int)VideoConfigGameModel.Official)
			{
				current_channel = VideoRobotIDChannel.ChinaOffical; 
			}
			else 
			{
				current_channel = VideoRobotIDChannel.ChinaInoffical;
			}
		}
		else if (video_country == (int)VideoConfigCountry.Japan)
		{
			if (video_game_model == (int)VideoConfigGameModel.Official)
			{
				current_channel = VideoRobotIDChannel.JapanOffical;
			}
			else 
			{
				current_channel = VideoRobotIDChannel.JapanInoffical;
			}
		}
		else 
		{
			// Any other country value falls back to ChinaOffical.
			current_channel = VideoRobotIDChannel.ChinaOffical;
		}
	}
}

public class VideoConfigVision
{
	public const int OldVideo = 0;
	public const int NewVideo = 1;
	public const int OldVideoOptimized = 2;
}

public class VideoConfigCountry
{
	public const int ChinaAndOther = 0;
	public const int Japan = 1;
}

public class VideoConfigGameModel
{
	public const int Official = 0;
	public const int Inofficial = 1;
}

public class VideoRobotIDChannel
{
    /// <summary>
    /// Keys are 1 to 8 and 11 to 18, and keys 7, 8, 17 and 18 map to 0 in all four tables.
    /// ChinaOffical and JapanOffical hold the same pairs.
    /// </summary>
    public static Dictionary<int, int> ChinaOffical = new Dictionary<int, int>()
    {
        {1,7},
        {2,8},
        {3,9},
        {4,10},
        {5,11},
        {6,17},
        {7,0},
        {8,0},
        {11,12},
        {12,13},
        {13,14},
        {14,15},
        {15,16},
        {16,18},
        {17,0},
        {18,0},
    };
    public static Dictionary<int, int> ChinaInoffical = new Dictionary<int, int>()
    {
        {1,1},
        {2,2},
        {3,3},
        {4,4},
        {5,5},
        {6,6},
        {7,0},
        {8,0},
        {11,6},
        {12,5},
        {13,4},
        {14,3},
        {15,2},
        {16,1},
        {17,0},
        {18,0}
    };
    public static Dictionary<int, int> JapanOffical = new Dictionary<int, int>()
    {
        {1,7},
        {2,8},
        {3,9},
        {4,10},
        {5,11},
        {6,17},
        {7,0},
        {8,0},
        {11,12},
        {12,13},
        {13,14},
        {14,15},
        {15,16},
        {16,18},
        {17,0},
        {18,0},
    };
    public static Dictionary<int, int> JapanInoffical = new Dictionary<int, int>()
    {
        {1,20},
        {2,21},
        {3,22},
        {4,23},
        {5,24},
        {6,25},
        {7,0},
        {8,0},
        {11,28},
        {12,27},
        {13,26},
        {14,25},
        {15,24},
        {16,23},
        {17,0},
        {18,0}
    };

    /// <summary>
    /// Keys 1 to 29 cover every nonzero value in the four tables above; the tables' value 0 has no
    /// entry here.
    /// </summary>
    public static Dictionary<int, int> videoFreq = new Dictionary<int, int>()
    {
        {1,2546},
        {2,2568},
        {3,2590},
        {4,2612},
        {5,2634},
        {6,2656},
        {7,2096},
        {8,2125},
        {9,2164},
        {10,2193},
        {11,2242},
        {12,2271},
        {13,2307},
        {14,2336},
        {15,2375},
        {16,2404},
        {17,2453},
        {18,2482},
        {19,2683},
        {20,2114},
        {21,2134},
        {22,2154},
        {23,2174},
        {24,2469},
        {25,2489},
        {26,2509},
        {27,2529},
        {28,2554},
        {29,2720}
		
    };
}
