/*
 * Keeps diff entries in insertion order and copies those of one difference type into a new
 * collection, leaving this one unchanged.
 */
using System.Collections.ObjectModel;

namespace evteRo.IniF
{
   ///  IniDiffItem集合类
   /// <summary>
   /// IniDiffItem集合类
   /// </summary>
   public class IniDiffItemCollection : Collection<IniDiffItem>
   {
      ///  根据类型过滤
      /// <summary>
      /// 根据类型过滤
      /// </summary>
      /// <param name="diff_type">比较类型</param>
      /// <returns>返回过滤后的集合</returns>
      public IniDiffItemCollection FilterByIniDiffType(IniDiffType diff_type)
      {
         IniDiffItemCollection items = new IniDiffItemCollection();
         foreach (IniDiffItem item in this)
         {
            if (item.DiffType == diff_type)
            {
               items.Add(item);
            }
         }

         // No matches, or an empty source, give an empty collection, never null.
         return items;
      }
   }
}
