/*
 * Loads loveMachine.xls from StreamingAssets on Start and stores every cell as an x, y, value
 * record in the static allDataList, with one inner list per sheet in sheet order. The read runs in
 * a coroutine, so the list fills only after at least a frame has passed. On Android the file is
 * fetched with WWW, because it sits inside the package; on other platforms it is opened straight
 * from disk.
 */
using System.Data;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using ExcelDataReader;
using System.Collections;

/// <summary>
/// 数据结构，包括x，y， value
/// </summary>
public class DataStruct
{
    public int x;   //对应表格中的列
    public int y;   //对应表格中的行
    public int value;   //对应已经存好的数据
}

public class ReadGameConstantInfo : MonoBehaviour
{
    /// <summary>
    /// Static and only ever appended to, so each extra ReadBaseInfo call adds every sheet again
    /// after the earlier ones.
    /// </summary>
    public static List<List<DataStruct>> allDataList = new List<List<DataStruct>>();
    void Start()
    {
        ReadBaseInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReadBaseInfo()
    {
        StartCoroutine(ReadInfoFromExcle("/loveMachine.xls", 0));
    }

    public Stream BytesToStream(byte[] bytes)
    {
        Stream stream = new MemoryStream(bytes);
        return stream;
    }

    IEnumerator ReadInfoFromExcle(string path, int index)
    {
        yield return null;

        string tempPath = Application.streamingAssetsPath + path;
        Stream stream = null;
        WWW bundle = null;

        if (Application.platform == RuntimePlatform.Android)
        {
            bundle = new WWW(tempPath);
            // Waits for the request to finish before its bytes are read.
            yield return bundle;
            stream = BytesToStream(bundle.bytes);
            bundle.Dispose();
        }
        else
        {
            yield return new WaitForSeconds(0.01f);
            stream = File.Open(tempPath, FileMode.Open, FileAccess.Read);
        }

        // CreateBinaryReader reads the older binary .xls format that the path names.
        IExcelDataReader excelReader = ExcelReaderFactory.CreateBinaryReader(stream);
        DataSet result = excelReader.AsDataSet();
        // Closing the reader closes the stream too, so the file is not held open.
        excelReader.Close();

        for (int i = 0; i < result.Tables.Count; i++)
        {
            DataTable tableOfPian = result.Tables[i];
            GetData(tableOfPian);
        }
    }

    /// <summary>
    /// 获取每个表格里的数据
    /// </summary>
    /// <param name="tableOfPian"></param>
    void GetData(DataTable tableOfPian)
    {
        List<DataStruct> tempDataList = new List<DataStruct>();

        // Row 0 is skipped as a header and y is shifted down by one: the cell in row 3, column 2
        // becomes x=2, y=2.
        for (int i = 1; i < tableOfPian.Rows.Count; i++)
        {
            for (int j = 0; j < tableOfPian.Columns.Count; j++)
            {
                DataStruct data = new DataStruct();
                data.x = j;
                data.y = i - 1;
                data.value = Util.ConverStrToInt(tableOfPian.Rows[i][j].ToString());

                tempDataList.Add(data);

            }

        }
        allDataList.Add(tempDataList);
    }
}
