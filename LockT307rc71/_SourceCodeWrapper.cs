using LockNameSpace;
