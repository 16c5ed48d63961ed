/*
 * Reads an object for a named element from initialization data.
 */
namespace Infrastructure
{
   public interface IInitDataReader  
   {
       object Read(string strElem);
   }
}
