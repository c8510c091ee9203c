// The library as a caller uses it: sign in, list cabinets, search a cabinet's folders, list a
// folder's documents, download one, sign out.
// Usage: dotnet run --project examples/LibraryExample -- SERVER_URL USER PASSWORD [ACCOUNT] [SEARCH]
using FenleNix.Platform;
using FenleNix.Platform.Models.Common;

// Signs in with the command-line values, then steps from the first cabinet to its first folder and
// on to a document, printing each list before signing out. Every call after sign-in takes srv,
// which carries the returned Signature as the session token.
if (args.Length < 3)
{
    Console.WriteLine("usage: SERVER_URL USER PASSWORD [ACCOUNT] [SEARCH]");
    return 1;
}
// Missing optional arguments fall back: with three arguments the account is "demo" and the search
// is empty, while five arguments use args[3] and args[4].
string account = args.Length > 3 ? args[3] : "demo", search = args.Length > 4 ? args[4] : "";

var auth = await new stdUsers().AuthenticateUser(args[0], args[1], args[2], account, "example-" + Environment.MachineName);
var srv = new FXServerConnMdl(args[0], auth.Signature);
Console.WriteLine($"Signed in as user {auth.UserID} of account {auth.AccountID}");

var lockers = await new stdLockers().GetLockers(srv);
foreach (var locker in lockers) Console.WriteLine($"Cabinet {locker.LockerID}: {locker}");

var folders = await new stdFolders().GetFolders(srv, lockers[0].LockerID, "", search);
foreach (var folder in folders) Console.WriteLine($"  Folder {folder.FolderID}: {folder.UserDefined1}  {folder.UserDefined2}");

var documents = await new stdRecords().GetDocuments(srv, lockers[0].LockerID, folders[0].FolderID, "", stdRecords.SortRecordOn.Name_Ascending, stdRecords.ShowDeletedDocuments.NotDeleted, 0, 0);
foreach (var document in documents) Console.WriteLine($"    Document {document.DocumentID}: {document.Name}.{document.DocExtension} ({document.SizeBytes} bytes)");

// First throws when no document has a size above zero, so a folder holding only empty files stops
// the run here.
var first = documents.First(d => d.SizeBytes > 0);
using (var file = await new stdRecords().GetDocumentFileWithProgress(srv, first.LockerID, first.DocumentID, (done, total) => { }, CancellationToken.None))
    Console.WriteLine($"Downloaded {first.Name}.{first.DocExtension}: {file.Length} bytes");

// Logout ends the server session, then clears the shared clients' default headers, so srv's token
// is no longer sent.
await new stdUsers().Logout(srv);
Console.WriteLine("Signed out");
return 0;
