#!/usr/bin/env python3
"""Makes a small Data1/2/3.cab payload (zip archives with GBK entry names) in the folder given,
for a manual run of 002 Setup: python3 tests/P002/make_payload.py 002_EVMETORXSKSetup/bin/Debug/net48"""
import sys, os, zipfile

class GbkInfo(zipfile.ZipInfo):
    def _encodeFilenameFlags(self):
        return self.filename.encode('gbk'), self.flag_bits

PAYLOAD = {
    'Data1.cab': ['EVMETOR.Client.exe', 'EVMETOR.DownLoad.exe', 'EVMETOR.PGDataTool.exe', '说明/门店.txt'],
    'Data2.cab': ['bin/postgres.txt', 'share/数据库.txt'],
    'Data3.cab': ['EVMETOR.MakeOut.exe'],
}

for cab, names in PAYLOAD.items():
    with zipfile.ZipFile(os.path.join(sys.argv[1], cab), 'w') as z:
        for name in names:
            z.writestr(GbkInfo(name), name + '\n')
