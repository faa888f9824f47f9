// Stands in for the training portal: starts the in-memory replacement (see EvsaTraServer).
EvsaTra.Server.EvsaTraServer.Create(args).Run();
