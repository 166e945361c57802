// Some view-models name the Model.ServiceConnect namespace as "ServiceConnect.UserConnect…" under only "using Model;",
// which C# does not resolve (a using brings in types, not nested namespaces): this alias makes that name resolve.
global using ServiceConnect = Model.ServiceConnect;
