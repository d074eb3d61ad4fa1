/*
 * Platform contact service: a permission request that takes a callback, contact creation from a
 * ContactInfo, and settable status and callback properties.
 */
using System;

namespace KiltaMobiili.AppComponents
{
    public interface IContactHandler
    {
        void AskPermission(Action addContant);
        void AddContact();
        void CreateContact(ContactInfo contact);
        bool ContactExisted { get; set; }
        Action ContactAdded { get; set; }
    }
}
