/*
 * Adds a contact to the Android address book once writing contacts is allowed. AskPermission
 * stores the caller's callback in a static delegate and starts the check. Below API 23, or when
 * access is already granted, AddContact runs that callback and then ContactAdded. Otherwise the
 * permission is requested, sometimes after a snackbar that explains why. CreateContact writes a
 * raw contact with name, phone and email rows in one content provider batch.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Google.Android.Material.Snackbar;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Language;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: Dependency(typeof(KiltaMobiili.Droid.DependencyServices.ContactHandler_Android))]
namespace KiltaMobiili.Droid.DependencyServices
{
    public class ContactHandler_Android : IContactHandler
    {

        /// <summary>
        /// Captured when the instance is created; it serves the permission checks, the snackbar's
        /// root view and the content resolver.
        /// </summary>
        readonly Activity activity = (Activity)Forms.Context;

        readonly Messages msgs = LanguageManager.Messages;

        /// <summary>
        /// Static, so it is shared by all instances; each AskPermission call replaces the earlier
        /// callback, and AddContact runs the one stored last.
        /// </summary>
        public static Action CreateContactDel;
        public Action ContactAdded { get; set; }
        public bool ContactExisted { get; set; }

        readonly string[] PermissionsContacts =
        {
            Android.Manifest.Permission.WriteContacts
        };

        public void AskPermission(Action createContact)
        {
            CreateContactDel = createContact;
            TryGetPermissionAsync();
        }

        public void AddContact()
        {
            // The callback runs before ContactAdded, so listeners hear of it after the contact
            // work; either may be null and is then skipped.
            CreateContactDel?.Invoke();
            ContactAdded?.Invoke();
        }

        public void CreateContact(ContactInfo contact)
        {
            List<ContentProviderOperation> cntProOps = new List<ContentProviderOperation>();
            ContentProviderOperation.Builder op;

            // Null account type and name leave the raw contact tied to no sync account; this
            // insert must stay at index 0 of the list.
            op = ContentProviderOperation.NewInsert(ContactsContract.RawContacts.ContentUri);
            op.WithValue(ContactsContract.RawContacts.InterfaceConsts.AccountType, null);
            op.WithValue(ContactsContract.RawContacts.InterfaceConsts.AccountName, null);
            cntProOps.Add(op.Build());

            op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri);
            // Back reference 0 fills RawContactId with the id returned by the first insert of this
            // batch, which links this row to the new raw contact.
            op.WithValueBackReference(ContactsContract.Data.InterfaceConsts.RawContactId, 0);
            op.WithValue(ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.StructuredName.ContentItemType);
            op.WithValue(ContactsContract.CommonDataKinds.StructuredName.FamilyName, contact.LastName);
            op.WithValue(ContactsContract.CommonDataKinds.StructuredName.GivenName, contact.FirstName);
            cntProOps.Add(op.Build());

            op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri);
            op.WithValueBackReference(ContactsContract.Data.InterfaceConsts.RawContactId, 0);
            op.WithValue(ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.Phone.ContentItemType);
            op.WithValue(ContactsContract.CommonDataKinds.Phone.Number, contact.PhoneNumber);
            op.WithValue(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Type, (int)PhoneDataKind.Custom);
            op.WithValue(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Label, "Työ");
            cntProOps.Add(op.Build());

            op = ContentProviderOperation.NewInsert(ContactsContract.Data.ContentUri);
            op.WithValueBackReference(ContactsContract.Data.InterfaceConsts.RawContactId, 0);
            op.WithValue(ContactsContract.Data.InterfaceConsts.Mimetype, ContactsContract.CommonDataKinds.Email.ContentItemType);
            op.WithValue(ContactsContract.CommonDataKinds.Email.Address, contact.Email);
            op.WithValue(ContactsContract.CommonDataKinds.Email.InterfaceConsts.Type, (int)EmailDataKind.Custom);
            op.WithValue(ContactsContract.CommonDataKinds.Email.InterfaceConsts.Label, "Työ");
            cntProOps.Add(op.Build());

            // The rows go in one batch so the back references can resolve; a failing insert throws
            // out of this method, because nothing here catches it.
            var res = activity.ContentResolver.ApplyBatch(ContactsContract.Authority, cntProOps);
        }

        void TryGetPermissionAsync()
        {
            // Exceptions, including any thrown by the callbacks inside AddContact, are swallowed
            // here and never reach the caller.
            try
            {
                // API request is less than 23, grant access
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    AddContact();
                    return;
                }

                GetPermission();
            }
            catch (System.Exception)
            {
            }
        }

        void GetPermission()
        {

            // Check if permission has already been granted
            if (ContextCompat.CheckSelfPermission(activity, PermissionsContacts[0]) == Permission.Granted)
            {
                AddContact();
            }
            else
            {
                try
                {
                    // Shows a snackbar that stays until the user acts; the request is sent only
                    // when OK is tapped, and the return skips the direct request below.
                    if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, PermissionsContacts[0]))
                    {
                        Snackbar.Make(activity.FindViewById(global::Android.Resource.Id.Content),
                        msgs.YhteystiedotLupaRationale,
                        BaseTransientBottomBar.LengthIndefinite).SetAction("OK", v =>
                        {
                            ActivityCompat.RequestPermissions(activity, PermissionsContacts, 0);
                        }).Show();

                        return;
                    }
                }
                catch (Exception)
                {
                }

                // Reached when no rationale is needed or when building the snackbar threw; this
                // method does not wait for the request's outcome.
                ActivityCompat.RequestPermissions(activity, PermissionsContacts, 0);
            }
        }
    }
}
