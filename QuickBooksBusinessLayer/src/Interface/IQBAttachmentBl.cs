/*
 * Contract for reading QuickBooks attachments that match the given filter criteria, as entities.
 */
using BusinessEntity.QuickBooks;
using System.Collections.Generic;

namespace QuickBooksBusinessLayer.Interface
{
  public interface IQBAttachmentBl
  {
    List<AttachmentEntity> GetAttachments(FilterCriteria filterCriteria);
  }
}
