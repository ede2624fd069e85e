using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the streamline CSV file into a grid of cells: a header line, then one point a line as
/// stream id, x, y, z, V, density, temp. Streams follow each other in the file.
/// </summary>
public class CSV_Hub : MonoBehaviour
{
    public TextAsset csvFile;
    public string[,] grid; //grid[column, row] of the data rows
    public int[] rowNumber; //first row of each stream, in file order
    public int streamCountTotal;
    public int lineMax; //number of data rows

    void Awake()
    {
        string[] lines = csvFile.text.Split('\n');
        List<string[]> rows = new List<string[]>();
        int columns = 0;
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length > 0) //blank lines are no rows
            {
                string[] cells = lines[i].Split(',');
                rows.Add(cells);
                columns = System.Math.Max(columns, cells.Length);
            }
        }

        lineMax = rows.Count;
        grid = new string[columns, lineMax];
        List<int> starts = new List<int>();
        for (int row = 0; row < lineMax; row++)
        {
            for (int column = 0; column < rows[row].Length; column++)
            {
                grid[column, row] = rows[row][column].Trim();
            }
            // A stream starts wherever the id differs from the row before.
            if (row == 0 || grid[0, row] != grid[0, row - 1])
            {
                starts.Add(row);
            }
        }
        rowNumber = starts.ToArray();
        streamCountTotal = rowNumber.Length;
    }
}
