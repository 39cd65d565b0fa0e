/*
 * Groups a file collection by applying rule books in order. Each rule book is applied again and
 * again to the files that earlier passes left over. Each non-empty filtered set becomes one group
 * through the rule book's Create function. Only files that no pass claimed move on to the next
 * rule book. Groups are yielded lazily, so rule books run only as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using VenusCore.Gears.Project.GroupFileCategorize.RuleBooks;

namespace VenusCore.Gears.Project.GroupFileCategorize
{
    /// <summary>
    /// ファイルＮのグループ化を行うクラスです。
    /// </summary>
    /// <typeparam name="T">ファイルのクラス型</typeparam>
    /// <typeparam name="Tout">含みたいデータ</typeparam>
    public class GroupFileCategorizer<T,Tout> : IGroupFileCategorizer<T, Tout>
    {
        private IEnumerable<ICategorizeRuleBook<T, Tout>> ruleBooks;

        public GroupFileCategorizer(params ICategorizeRuleBook<T,Tout>[] ruleBooks)
        {
            this.ruleBooks = ruleBooks;
        }

        /// <summary>
        /// For example, with files A, B and C, if the first rule book filters A, then B, then
        /// nothing, this yields its groups for A and B and hands only C to the second rule book.
        /// </summary>
        public IEnumerable<Tout> Categorize(IEnumerable<T> files)
        {
            IListFilteredResult<T> filelist = FileListFilteredResult.New(files);
            foreach (var ruleBook in ruleBooks)
            {
                var result = this.Categorize(ruleBook, filelist);
                foreach (var group in result.GroupFiles) yield return group;
                filelist = FileListFilteredResult.New(result.FileListResult.Remains);
            }
        }

        /// <summary>
        /// Stops when Filter returns no files, giving no groups and the list it was given.
        /// Otherwise it puts the new group in front of the groups from the recursive call on the
        /// remains.
        /// </summary>
        private IGroupFileCategorizeResult<T, Tout> Categorize(ICategorizeRuleBook<T, Tout> ruleBook, IListFilteredResult<T> fileListResult)
        {
            return 
                ruleBook.Filter(fileListResult.Remains).ToMaybe()
                .Where(item => item.Filtered.Count()>0)
                .Select(item => new { item, groupFile = ruleBook.Create.Invoke(item.Filtered) })
                .Select(a => new {a,follow = this.Categorize(ruleBook,FileListFilteredResult.New(a.item.Remains))})
                .Select(a=> new GroupFileCategorizeResult<T,Tout>(){
                    FileListResult = a.follow.FileListResult, 
                    GroupFiles = (new Tout[] { a.a.groupFile }).Concat(a.follow.GroupFiles).ToArray()})
                .Return(new GroupFileCategorizeResult<T, Tout>(){
                    GroupFiles = Enumerable.Empty<Tout>(),
                    FileListResult = fileListResult});
        }
    }
}
