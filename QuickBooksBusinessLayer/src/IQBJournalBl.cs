/*
 * Contract for reading QuickBooks journal entries matching the given filter criteria.
 */
using BusinessEntity.QuickBooks;
using System.Collections.Generic;

namespace QuickBooksBusinessLayer
{
  public interface IQBJournalBl
  {
    List<JournalEntity> GetJournalEntities(FilterCriteria filterCriteria);
  }
}
