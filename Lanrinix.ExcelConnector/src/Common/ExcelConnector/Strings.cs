using System;
using System.Text;

namespace Lanrinix.Common.ExcelConnector
{
 internal static class Strings
 {
  /// <summary>
  /// Оно извлекает цифру после R или С в строке типа R15 или R[15]
  /// найденная цифра прибовляется к позиции текущей ячейки. (100 percent javaScript style)
  /// </summary>
  /// <param name="Str">Строка из R1C1</param>
  /// <param name="curPos">текущая позиция</param>
  static int MakeNum(string Str,int curPos)
  {
   char[] buf = new char[Str.Length];
   // A bare "R" or "C" means the current position. "R15" is absolute and gives 15. "R[2]" is
   // relative and adds 2 to curPos.
   if(Str.Length==1) return curPos;
   else if(Str[1]!='[')
   {
    Str.CopyTo(1,buf,0,Str.Length-1);
    return Convert.ToInt32(new string(buf));
   }
   else
   {
    // Skips the letter and "[" and drops the trailing "]".
    Str.CopyTo(2,buf,0,Str.Length-3);
    return curPos+Convert.ToInt32(new string(buf));
   }
  }

  static bool IsFormula(string In, int pos)
  {
   for(int i=0;i<Consts.Formulas.Length;i++)
   {
    // Every occurrence of each name is checked. A position inside that name, or one past its end,
    // counts as part of a function name.
    for(int it = In.IndexOf(Consts.Formulas[i], StringComparison.CurrentCultureIgnoreCase); it>=0;
        it = In.IndexOf(Consts.Formulas[i], it+1, StringComparison.CurrentCultureIgnoreCase))
    {
     if(pos>=it && pos<=(it+Consts.Formulas[i].Length))
     {
      return true;
     }
    }
   }
   return false;
  }

  /// <summary>
  /// Данная функция выдает значения R1C1 формата в A1(Speradsheet) 
  /// </summary>
  /// <param name="R1C1">Строка R1C1</param>
  /// <param name="curRow">следующий ряд</param>
  /// <param name="curCol">следующий столбец</param>
  public static string ConvertR1C1(string R1C1, int curRow, int curCol)
  {
   StringBuilder res  = new StringBuilder("");
   StringBuilder row  = new StringBuilder("");
   StringBuilder col  = new StringBuilder("");

   // Made one-based so that relative offsets give A1 row and column numbers.
   curRow++;
   curCol++;         

   int i0 = Convert.ToInt32('0');
   int i9 = Convert.ToInt32('9');

   int i=0;
   while(i<R1C1.Length)
   {
    // An 'R' starts a reference only when it is not part of a known function name and a C, a '['
    // or a digit follows it; else it is part of a word, such as TRUE.
    if(R1C1[i]!='R' || IsFormula(R1C1,i) || i+1==R1C1.Length
       || (R1C1[i+1]!='C' && R1C1[i+1]!='[' && !char.IsDigit(R1C1[i+1])))
    {
     res.Append(R1C1[i]);
     i++;
    }
    else
    {
     row.Length=0;
     col.Length=0;
     // Everything from the R up to the C is the row part.
     for(;i<R1C1.Length && R1C1[i]!='C';i++)
     {
      row.Append(R1C1[i]);
     }
     // With no C after it the R starts no reference, and the rest stays as it is.
     if(i==R1C1.Length)
     {
      res.Append(row);
      break;
     }
     col.Append(R1C1[i]);
     i++;
	
     // The column part takes digits, brackets and minus signs, and stops after ']'. At row 0,
     // column 0, "=R[1]C2" gives "=B2".
     for(;i<R1C1.Length && ( R1C1[i]=='[' || R1C1[i]==']' ||R1C1[i]=='-' || (Convert.ToInt32(R1C1[i])>=i0 &&
						   Convert.ToInt32(R1C1[i])<=i9) );i++)
     {
      col.Append(R1C1[i]);
      if(R1C1[i]==']')
      {
       i++;
       break;
      }
     }
 
     res.Append(MakeAddress(MakeNum(row.ToString(),curRow),MakeNum(col.ToString(),curCol)));
    }  
    
   }
   return res.ToString();
  }

  public static string PathConverter(string file)
  {
   file = file.Replace("\\","/");
   return "file:///"+file;
  }

  public static string Replace(string Input, char from, char to)
  {
   StringBuilder res = new StringBuilder("");
   for(int i=0;i<Input.Length;i++)
   {
    if(Input[i]==from)
    {
     res.Append(to);
    }
    else
    {
     res.Append(Input[i]);
    }
   }
   return res.ToString();
  }


  /// <summary>
  /// Эта функция используется для получения адреса ячейки в формат B2 со строки и столбца(1,1);
  /// </summary>
  /// <param name="col">Столбец</param>
  public static string ParseColumn(int col)
  {
   int A=Convert.ToInt32('A')-1;
   string ret = "";
   do
   {
    // Bijective base 26 with no zero digit: a remainder of 0 means 'Z' and borrows one from the
    // quotient. 26 gives "Z" and 28 gives "AB".
    int i = col % 26;
    int j = col / 26;
    if (i == 0)
    {
     i = 26;
     j--;
    }
    ret = char.ConvertFromUtf32(A + i) + ret;
    col = j;
   } while (col > 0);
   return ret;
  }
  public static string MakeAddress(int row, int col)
  {
   return (ParseColumn(col) + row.ToString());
  }

  private static string MakeAddress(int row1, int col1, int row2, int col2)
  {
   return MakeAddress(row1,col1)+":"+MakeAddress(row2,col2);
  }
 
 }
}
